/*
 * Pause state: on entry it sets master volume and toggles each gameplay subsystem from its own
 * ValueTable entries, with nonzero meaning enabled. It then sets the time scale and opens the
 * pause GUI. It follows the same sequence as GameplayState.OnEnter, and its per-frame update does
 * nothing.
 */
using UnityEngine;
using static Constants;

namespace Gameplay
{
    public sealed class PauseState : LevelStateBase
    {
	    public PauseState()
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14488 );
	    }

	    public override void OnEnter()
	    {
		    CheckpointManager.Instance.SetMasterVolume( ValueTable.GetFloat( 14444 ) );
		    SetPlayersActive( ValueTable.GetInt( 14448 ) != 0 );
		    SetSpawningEnabled( ValueTable.GetInt( 14452 ) != 0 );
		    SetWeaponRepairEnabled( ValueTable.GetInt( 14456 ) != 0 );
		    SetWeaponUpgradeEnabled( ValueTable.GetInt( 14460 ) != 0 );
		    SetBuildingEnabled( ValueTable.GetInt( 14464 ) != 0 );
		    SetShopEnabled( ValueTable.GetInt( 14468 ) != 0 );
		    SetMenuEnabled( ValueTable.GetInt( 14472 ) != 0 );
		    SetLightsEnabled( ValueTable.GetInt( 14476 ) != 0 );
		    SetLevelSubsystemsEnabled( ValueTable.GetInt( 14480 ) != 0 );
		    Time.timeScale = ValueTable.GetFloat( 14484 );
		    LevelManager.Instance.GuiManager.OpenPauseGui();
	    }

	    public override void OnUpdate()
	    {
	    }
    }
}
