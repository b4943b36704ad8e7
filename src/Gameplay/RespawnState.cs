/*
 * Handles a player death: it may set master volume, resets the wave, then either ends the run or
 * prepares a respawn.
 */
using UnityEngine;
using P31RestKit;
using static Constants;

namespace Gameplay
{
    public sealed class RespawnState : LevelStateBase
    {
	    public RespawnState()
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14500 );
	    }

	    public override void OnEnter()
	    {
		    // Volume changes only while the checkpoint manager reports the primary unlocked.
		    if( CheckpointManager.Instance.IsPrimaryUnlocked )
			    CheckpointManager.Instance.SetMasterVolume( ValueTable.GetFloat( 14492 ) );

		    LevelManager.Instance.PlayerStats.ResetWave();

		    // Lives equal to the ValueTable entry end the run with the out-of-lives GUI; otherwise
		    // the round advances before the respawn menu opens.
		    if( LevelManager.Instance.PlayerHealth.Lives == ValueTable.GetInt( 14496 ) )
		    {
			    AnalyticsManager.Instance.StartTracking();
			    LevelManager.Instance.GuiManager.ShowOutOfLives();
		    }
		    else
		    {
			    LevelManager.Instance.PlayerStats.AdvanceRound();
			    RunLevelUpdate();

			    // Existing stats are kept; LevelRestoreState later copies roundStats back into
			    // PlayerStats.
			    if( PlayerController.Instance.roundStats == null )
				    PlayerController.Instance.roundStats = LevelManager.Instance.PlayerStats.Stats;

			    LevelManager.Instance.GuiManager.ShowRespawnMenu();
		    }
	    }
    }
}
