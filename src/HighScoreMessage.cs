/*
 * First action deactivates four level objects and the game-over scene, each found by name, then
 * sets IsGameOver on the HighScoreMessage object's logic; the second does nothing.
 */
using UnityEngine;
using Gameplay;

public class HighScoreMessage : MenuItem {
	protected override void OnFirstAction()
	{
        GameObject.Find("L_00022").SetActive(false);
        GameObject.Find("L_00050").SetActive(false);
        GameObject.Find("L_00075").SetActive(false);
        GameObject.Find("L_00100").SetActive(false);
		
		GameObject.Find("GameOverScene").SetActive(false);
		
		GameObject.Find("HighScoreMessage").GetComponent<GameOverSceneLogic>().IsGameOver = true;
	}

	protected override void OnSecondAction()
	{
	}
}
