using System;
using UnityEngine;
using Gameplay;

public class InitSceneLogic : MonoBehaviour {
	public string DisplayName;
	private string _day = string.Empty;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 49;
		// Both branches currently assign the same value, so the condition does not change which
		// scene loads.
		if(!SaveManager.Instance.Pages.TutorialSeen && PlayerController.Instance.StartDate == DateTime.Today) {
			_day = "";
		} else {
			_day = "";
		}

		Preferences.Instance.LoadSceneFullScreen(_day, 1, true);


	}
}
