using UnityEngine;
using Gameplay;

public partial class LevelGUIManager
{
	/// <summary>
	/// Scene that shows the score after a lost game; its root object is "GameOverScene".
	/// </summary>
	public const string GameOverScene = "GameOver";

	/// <summary>
	/// The run is over: the game-over scene shows the round stats kept in PlayerController, so
	/// they are kept there first when no earlier round left them.
	/// </summary>
	public void ShowGameOver()
	{
		if (PlayerController.Instance.roundStats == null)
		{
			PlayerController.Instance.roundStats = LevelManager.Instance.PlayerStats.Stats;
		}
		Preferences.Instance.LoadScene(GameOverScene, false);
	}

	/// <summary>
	/// No lives left: the defibrillator gives another chance while one remains, otherwise the run
	/// is over.
	/// </summary>
	public void ShowOutOfLives()
	{
		if (LevelManager.Instance.PlayerHealth.Defibrillators > 0)
		{
			OpenDefibrillatorGui();
		}
		else
		{
			LevelManager.Instance.ChangeGameState(Constants.GameStateType.GAME_OVER);
		}
	}

	/// <summary>
	/// The pause panel's back button: closes the panel and play goes on.
	/// </summary>
	public void ResumeMission()
	{
		PageNavigator.Instance.Pop();
		LevelManager.Instance.ChangeGameState(Constants.GameStateType.START_GAMEPLAY);
	}

	/// <summary>
	/// Called once a help panel is closed: when no other panel is left open, the HUD controls come
	/// back and the level GUI takes presses again.
	/// </summary>
	public void ResumeGui()
	{
		if (!PageNavigator.Instance.HasHistory)
		{
			LevelManager.Instance.Hud.StartPanelCycle();
		}
	}

	/// <summary>
	/// Turns the level GUI's buttons off when they are on and on when they are off.
	/// </summary>
	public void ToggleEnabled()
	{
		IsEnabled = !IsEnabled;
	}

	/// <summary>
	/// After the results screen: the counters show the prizes and the next round is set up, as
	/// the results' other way out does.
	/// </summary>
	public void Refresh()
	{
		LevelManager.Instance.Hud.SetStatText();
		LevelManager.Instance.ChangeGameState(Constants.GameStateType.RESPAWN);
	}
}
