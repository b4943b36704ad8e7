/*
 * Waits one frame after start, then asks Unity to quit the application.
 */
using UnityEngine;
using System.Collections;

public class ExitSceneLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(QuitGame());
	}
	
		
	IEnumerator QuitGame() {
		yield return null;
		Application.Quit();
	}
}
