using UnityEngine;
using Gameplay;

public partial class LevelManager
{
	/// <summary>
	/// Prefix of the jumper's body effect names; the rest of the name comes from AudioTags.
	/// </summary>
	public static string DeadBody = string.Empty;

	private bool m_trackObjectives;
	private bool m_trackCheckpoints;

	/// <summary>
	/// True when the player owns turrets, so the save keeps them and a restore places them again.
	/// </summary>
	public bool TrackObjectives
	{
		get { return m_trackObjectives; }
	}

	/// <summary>
	/// True when the player owns mines, so the save keeps them and a restore places them again.
	/// </summary>
	public bool TrackCheckpoints
	{
		get { return m_trackCheckpoints; }
	}

	/// <summary>
	/// Sets up the round for the current score: a loaded game replays the scaling it has already
	/// passed, a new one moves on to its first wave. The round stats are made afterwards, so their
	/// round time comes from the waves just chosen.
	/// </summary>
	private void SetupLevelData()
	{
		m_trackObjectives = PlayerController.Instance.GetNamedCounter(StringTable.Get(6012)) > 0;
		m_trackCheckpoints = PlayerController.Instance.GetNamedCounter(StringTable.Get(6034)) > 0;

		if (PlayerController.Instance.IsGameLoaded)
		{
			m_playerStats.CatchUpAndRefresh();
		}
		else
		{
			m_playerStats.ResetWave();
			// A level started anew opens with its intro (PlayingState).
			SaveManager.Instance.Player.Pending = true;
		}

		m_playerStats.StartNextRound();
		// As RespawnState and ShowGameOver do: the first round's stats stand for the save until a
		// round ends (the intro's capture reads them).
		if (PlayerController.Instance.roundStats == null)
		{
			PlayerController.Instance.roundStats = m_playerStats.Stats;
		}
	}
}
