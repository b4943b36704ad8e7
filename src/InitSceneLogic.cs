/*
 * Caps the frame rate, picks the next scene from tutorial status and whether the player started
 * today, then loads it full screen.
 */
using System;
using UnityEngine;
using Gameplay;

public class InitSceneLogic : MonoBehaviour {
	public string DisplayName;
	private string _sceneName = string.Empty;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 49;
		if(!SaveManager.Instance.Player.TutorialSeen && PlayerController.Instance.StartDate == DateTime.Today) {
			_sceneName = "";
		} else {
			_sceneName = "";
		}

		Preferences.Instance.LoadSceneFullScreen(_sceneName, 1, true);


	}
}
