/*
 * Game-over state: on entry it sets master volume and time scale from ValueTable entries, then
 * shows the game-over GUI; its per-frame update does nothing.
 */
using UnityEngine;
using static Constants;

namespace Gameplay
{
    public sealed class GameOverState : LevelStateBase
    {
	    public GameOverState()
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14512 );
	    }

	    public override void OnEnter()
	    {
		    CheckpointManager.Instance.SetMasterVolume( ValueTable.GetFloat( 14504 ) );
		    Time.timeScale = ValueTable.GetFloat( 14508 );
		    LevelManager.Instance.GuiManager.ShowGameOver();
	    }

	    public override void OnUpdate()
	    {
	    }
    }
}
