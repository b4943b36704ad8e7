/*
 * Fades a tk2d text mesh's alpha up and down while its red channel is exactly 1, and otherwise
 * holds alpha at 1.
 */
using UnityEngine;

public class ContinueButtonEffect : MonoBehaviour {
	private tk2dTextMesh text;
	private float pulseTime;
	private Color newColor = Color.white;
	private float pulseDuration = 0.75f;

	#region Unity Methods
	// Use this for initialization
	void Start () {
		text = GetComponent<tk2dTextMesh>();
		newColor = text.color;
	}

	void Update () {
		newColor = text.color;
		if (newColor.r == 1)
			pulseTime += Time.deltaTime;

		// For example, at pulseTime 0.375 the alpha is 1 - 0.375/0.75 = 0.5.
		newColor.a = (newColor.r != 1) ? 1 : (1-((Mathf.PingPong(pulseTime, pulseDuration)) / pulseDuration));

		text.color = newColor;
		text.Commit();
	}
	#endregion
}
