/*
 * Scene GUI manager whose Action override ignores every action it receives.
 */
using UnityEngine;

public class HighscoresSceneLogic : GUIManager {
	override public void Action(string action) {
	}
}
