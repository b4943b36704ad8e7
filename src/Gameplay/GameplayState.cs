/*
 * Main play state. Its constructor finds the players root, zombie spawner, weapon slot, spawn and
 * entry/exit transforms, signal objects, overlay and level root by name, and caches the round
 * controller from LevelManager. OnEnter sets master volume, refreshes and shows the HUD, sets each
 * gameplay subsystem toggle and sets the time scale from ValueTable entries. OnExit calls
 * UpdateRound on the cached controller.
 */
using UnityEngine;
using P31RestKit;
using static Constants;

namespace Gameplay
{
    public sealed class GameplayState : GameStateBase
    {
	    RoundController mRoundController;

	    public GameplayState()	
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14352 );

		    // GameObject.Find returns null when no active object has the name, and the chained
		    // GetComponent or transform calls then throw. Each named object must therefore exist
		    // and be active when this state is built.
		    playersRoot = GameObject.Find( StringTable.Get( 67 ) );
		    spawner = GameObject.Find( StringTable.Get( 6420 ) ).GetComponent< SpawnZombies >();
		    weaponSlot = GameObject.Find( StringTable.Get( 3579 ) ).transform.FindChild( StringTable.Get( 1243 ) );

		    leftSpawn = GameObject.Find( StringTable.Get( 13470 ) ).transform;
		    rightSpawn = GameObject.Find( StringTable.Get( 6620 ) ).transform;
		    exitPoint = GameObject.Find( StringTable.Get( 13483 ) ).transform;
		    entrancePoint = GameObject.Find( StringTable.Get( 7563 ) ).transform;
		    topSpawn = GameObject.Find( StringTable.Get( 6034 ) ).transform;
		    bottomSpawn = GameObject.Find( StringTable.Get( 6012 ) ).transform;

		    signalA = GameObject.Find( StringTable.Get( 12784 ) );
		    signalB = GameObject.Find( StringTable.Get( 12813 ) );
		    signalC = GameObject.Find( StringTable.Get( 12928 ) );
		    signalD = GameObject.Find( StringTable.Get( 12852 ) );
		    signalE = GameObject.Find( StringTable.Get( 12891 ) );
		    overlay = GameObject.Find( StringTable.Get( 2978 ) );

		    // Cached once at construction, so OnExit keeps using this controller even if
		    // LevelManager.PlayerStats is later replaced.
		    mRoundController = LevelManager.Instance.PlayerStats;

		    levelRoot = GameObject.Find( StringTable.Get( 9336 ) );
	    }

	    public override void OnEnter()
	    {
		    CheckpointManager.Instance.SetMasterVolume( ValueTable.GetFloat( 14308 ) );
		    LevelManager.Instance.Hud.RefreshDisplay();
		    LevelManager.Instance.Hud.ShowDisplay();

		    // Each ValueTable int becomes a bool by comparison with zero, so any nonzero entry
		    // enables that subsystem.
		    SetPlayersActive( ValueTable.GetInt( 14312 ) != 0 );
		    SetSpawningEnabled( ValueTable.GetInt( 14316 ) != 0 );
		    SetWeaponRepairEnabled( ValueTable.GetInt( 14320 ) != 0 );
		    SetWeaponUpgradeEnabled( ValueTable.GetInt( 14324 ) != 0 );
		    SetBuildingEnabled( ValueTable.GetInt( 14328 ) != 0 );
		    SetShopEnabled( ValueTable.GetInt( 14332 ) != 0 );
		    SetMenuEnabled( ValueTable.GetInt( 14336 ) != 0 );
		    SetLightsEnabled( ValueTable.GetInt( 14340 ) != 0 );
		    SetLevelSubsystemsEnabled( ValueTable.GetInt( 14344 ) != 0 );
		    Time.timeScale = ValueTable.GetFloat( 14348 );
	    }

	    public override void OnExit()
	    {
		    // The level runs the current state's OnExit every frame, so the round is updated each
		    // frame while play goes on.
		    mRoundController.UpdateRound();
	    }

	    public override void OnUpdate()
	    {
	    }
    }
}
