/*
 * Level-complete state: on entry it sets master volume from ValueTable, runs the inherited level
 * update and opens the objectives GUI; OnExit and OnUpdate do nothing.
 */
using UnityEngine;
using static Constants;

namespace Gameplay
{
    public sealed class LevelCompleteState : LevelStateBase
    {
	    public LevelCompleteState()
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14440 );
	    }

	    public override void OnEnter()
	    {
		    CheckpointManager.Instance.SetMasterVolume( ValueTable.GetFloat( 14432 ) );
		    RunLevelUpdate();

		    if( SaveManager.Instance.Player.CurrentPage == ValueTable.GetInt( 14436 ) )
			    LevelManager.Instance.GuiManager.OpenObjectivesGui();
		    else
			    LevelManager.Instance.GuiManager.OpenObjectivesGui();
	    }

	    public override void OnExit()
	    {
	    }

	    public override void OnUpdate()
	    {
	    }
    }
}
