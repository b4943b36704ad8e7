/*
 * Rebuilds a level from the saved LevelSnapshot, then starts analytics tracking and the level
 * intro. RestoreLevel copies health, index, counters and flags into LevelManager. It respawns
 * turrets and mines from pooled objects when the snapshot says to, restores each weapon's ammo,
 * selects the saved weapon and reinstates round stats. The weapon and turret helpers keep saved
 * ammo only while the saved level still matches the current level.
 */
using System;
using System.Linq;
using UnityEngine;
using P31RestKit;
using static Constants;

namespace Gameplay
{
    public sealed class LevelRestoreState : GameStateBase
    {
	    public LevelRestoreState()
	    {
		    gameState = ( GameStateType ) ValueTable.GetInt( 14428 );

		    // This state looks up only the players root.
		    playersRoot = GameObject.Find( StringTable.Get( 67 ) );
	    }

	    public override void OnEnter()
	    {
		    // The level is restored before tracking and the intro start, so the intro opens on
		    // restored values.
		    RestoreLevel();
		    AnalyticsManager.Instance.StartTracking();
		    LevelManager.Instance.GuiManager.StartLevelIntro();
	    }

	    public override void OnExit()
	    {
	    }

	    public override void OnUpdate()
	    {
	    }

	    private void RestoreLevel()
	    {
		    LevelSnapshot snapshot = SaveManager.Instance.Level;
		    LevelManager.Instance.PlayerHealth.Health = snapshot.Seed;
		    // The named counter plus a ValueTable offset is cast to uint and the seed is
		    // subtracted; for example, counter 10, offset 5 and seed 3 give 12.
		    LevelManager.Instance.PlayerHealth.HealthCheck = ( uint )( PlayerController.Instance.GetNamedCounter( StringTable.Get( 890 ) ) + ValueTable.GetInt( 14356 ) ) - snapshot.Seed;
		    LevelManager.Instance.CurrentIndex = snapshot.Difficulty;

		    // Start and step come from ValueTable and the bound is ShuffledIndices.Length, so
		    // snapshot.Counters needs at least that many entries or indexing throws.
		    for( int index = ValueTable.GetInt( 14360 ); index < LevelManager.Instance.ShuffledIndices.Length; index += ValueTable.GetInt( 14364 ) )
		    {
			    LevelManager.Instance.ShuffledIndices[ index ] = snapshot.Counters[ index ];
		    }

		    // Called after CurrentIndex is set, so the sprite shows the restored index.
		    LevelManager.Instance.ShowIndexSprite( LevelManager.Instance.CurrentIndex );
		    LevelManager.Instance.DoubleScoreActive = snapshot.IsTimed;

		    if( snapshot.TrackObjectives )
			    RestoreTurrets( snapshot );

		    if( snapshot.TrackCheckpoints )
			    RestoreMines( snapshot );

		    // IsComplete gates this weapon switch and the reload ring update further down.
		    if( snapshot.IsComplete )
			    LevelManager.Instance.ApplyWeaponSwitch( ValueTable.GetInt( 14368 ) != 0 );

		    PlayerLife playerLife = LevelManager.Instance.PlayerHealth;
		    playerLife.Wave = snapshot.Wave;
		    playerLife.Kills = snapshot.Kills;
		    // The refresh follows the Wave and Kills assignments so the HUD shows the restored
		    // values.
		    LevelManager.Instance.Hud.RefreshDisplay();

		    // Ammo for all five slots is restored before CurrentWeapon is set and before the
		    // reload ring reads CurrentAmmunition.
		    RestoreWeapon( ( WeaponTypes ) ValueTable.GetInt( 14372 ), snapshot.PrimaryWeapon, snapshot.PrimaryAmmo );
		    RestoreWeapon( ( WeaponTypes ) ValueTable.GetInt( 14376 ), snapshot.SecondaryWeapon, snapshot.SecondaryAmmo );
		    RestoreWeapon( ( WeaponTypes ) ValueTable.GetInt( 14380 ), snapshot.HeavyWeapon, snapshot.HeavyAmmo );
		    RestoreWeapon( ( WeaponTypes ) ValueTable.GetInt( 14384 ), snapshot.SpecialWeapon, snapshot.SpecialAmmo );
		    RestoreWeapon( ( WeaponTypes ) ValueTable.GetInt( 14388 ), snapshot.UtilityWeapon, snapshot.ReserveAmmo );
		    LevelManager.Instance.Weapons.CurrentWeapon = ( WeaponTypes ) snapshot.Rating;

		    if( snapshot.IsComplete )
		    {
			    // Ammo fill is a 0–1 ratio; for example 15 rounds of a 60 maximum gives 0.25. A
			    // burstCount of zero yields infinity or NaN.
			    LevelManager.Instance.Hud.RotateReloadRing( ( float ) LevelManager.Instance.Weapons.CurrentAmmunition[ ValueTable.GetInt( 14392 ) ] / ( float ) LevelManager.Instance.Weapons.WeaponSlots[ ValueTable.GetInt( 14396 ) ].burstCount );
		    }

		    // Restores PlayerController.roundStats, which RespawnState fills when it is null.
		    LevelManager.Instance.PlayerStats.Stats = PlayerController.Instance.roundStats;
	    }

	    /// <summary>
	    /// Reads the weapon's current level from the player counter named by the enum's ToString.
	    /// If the saved level differs and saved ammo is nonzero, ammo refills to that level's
	    /// burstCount; otherwise the saved ammo is kept. For example, saved level 1, current level
	    /// 2 and ammo 7 give level 2's burstCount, while ammo 0 stays 0. The enum's int value
	    /// indexes CurrentAmmunition and WeaponPresets, so it must be within both arrays.
	    /// </summary>
	    private void RestoreWeapon( WeaponTypes weaponType, int savedLevel, int savedAmmo )
	    {
		    int currentLevel = PlayerController.Instance.GetNamedCounter( weaponType.ToString() );
		    int[] ammunition = LevelManager.Instance.Weapons.CurrentAmmunition;

		    if( savedLevel != currentLevel && savedAmmo != 0 )
			    ammunition[ ( int ) weaponType ] = PlayerController.Instance.WeaponPresets[ ( int ) weaponType ].Levels[ currentLevel ].burstCount;
		    else
			    ammunition[ ( int ) weaponType ] = savedAmmo;
	    }

	    /// <summary>
	    /// Walks snapshot.Triggers with start and step from ValueTable, spawning one pooled turret
	    /// per entry and restoring its shots; a null spawn skips that entry.
	    /// </summary>
	    private void RestoreTurrets( LevelSnapshot snapshot )
	    {
		    for( int index = ValueTable.GetInt( 14400 ); index < snapshot.Triggers.Count; index += ValueTable.GetInt( 14416 ) )
		    {
			    GameObject turret = PoolManager.Spawn( StringTable.Get( 6012 ) );

			    if( turret == null )
				    continue;

			    RestoreTurretShots( turret.transform.FindChild( StringTable.Get( 6025 ) ).GetComponent< TurretShoots >(), snapshot.Triggers[ index ].Threshold, snapshot.Triggers[ index ].Index );

			    int kindValue;
			    // The kind is inferred from the spawned turret's local y: above the ValueTable
			    // threshold gives one kind value, otherwise the other.
			    if( turret.transform.localPosition.y > ValueTable.GetFloat( 14404 ) )
				    kindValue = ValueTable.GetInt( 14408 );
			    else
				    kindValue = ValueTable.GetInt( 14412 );

			    ObjectiveTrigger.TriggerKind placedKind = ( ObjectiveTrigger.TriggerKind ) kindValue;
			    // On a kind mismatch a second turret is spawned and restored, and the first
			    // returns to the pool. If that spawn is null, the first turret stays in place.
			    if( placedKind != snapshot.Triggers[ index ].Kind )
			    {
				    GameObject replacement = PoolManager.Spawn( StringTable.Get( 6012 ) );
				    if( replacement != null )
				    {
					    RestoreTurretShots( replacement.transform.FindChild( StringTable.Get( 6025 ) ).GetComponent< TurretShoots >(), snapshot.Triggers[ index ].Threshold, snapshot.Triggers[ index ].Index );
					    turret.GetComponent< PoolObject >().ReturnToPool();
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Compares the trigger's Threshold, passed as savedLevel, with the turret's Level. On a
	    /// match the trigger's Index becomes the remaining shots; otherwise shots refill to the
	    /// SpecialLoadout burstCount for the turret's level.
	    /// </summary>
	    private void RestoreTurretShots( TurretShoots turret, int savedLevel, int savedShots )
	    {
		    if( turret.Level == savedLevel )
			    turret.RemainingShots = savedShots;
		    else
			    turret.RemainingShots = PlayerController.Instance.SpecialLoadout.Levels[ turret.Level ].burstCount;
	    }

	    /// <summary>
	    /// The mine level is read once, so every restored mine gets the same level. Each mine is
	    /// initialized before being placed at its saved rotation and local position, and null
	    /// spawns are skipped.
	    /// </summary>
	    private void RestoreMines( LevelSnapshot snapshot )
	    {
		    int mineLevel = PlayerController.Instance.GetNamedCounter( StringTable.Get( 6034 ) );

		    for( int index = ValueTable.GetInt( 14420 ); index < snapshot.SpawnPoints.Count; index += ValueTable.GetInt( 14424 ) )
		    {
			    GameObject mine = PoolManager.Spawn( StringTable.Get( 6034 ) );

			    if( mine == null )
				    continue;

			    mine.GetComponent< Mine >().Initialize( mineLevel );
			    mine.transform.rotation = snapshot.SpawnPoints[ index ].Rotation;
			    mine.transform.localPosition = snapshot.SpawnPoints[ index ].Position;
		    }
	    }
    }
}
