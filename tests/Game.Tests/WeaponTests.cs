using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// The player's weapons from the host: touches shoot, ammo falls and reloads, a switch
// changes weapon, a mine kills, a turret turns and kills.
public class WeaponTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "weapon-" + Guid.NewGuid().ToString("N"));

	// Play, the first round starts, and the first zombies come close.
	Program Level()
	{
		Program game = Games.Level(dataPath, new List<string>().Add);
		game.Frames(150);
		return game;
	}

	static LevelManager Lm { get { return LevelManager.Instance; } }

	// Taps where the zombie stands (a screen point is that world point) until it dies.
	static int ShootDead(Program game, GameObject zombie)
	{
		int shots = 0;
		for (; shots < 30 && !zombie.GetComponent<EnemyDeath>().isDead; shots++)
		{
			Vector3 p = zombie.transform.position;
			game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", p.x, p.y));
			game.Frames(25);
		}
		return shots;
	}

	[Fact]
	public void TouchesAtAZombieShootItDeadAndTheScoreRises()
	{
		Program game = Level();
		int coins = PlayerController.Instance.InventoryCounts[0];
		GameObject zombie = Lm.ProgressTracker.Enemies[0];

		Vector3 p = zombie.transform.position;
		game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", p.x, p.y));
		Assert.Equal(11, Lm.Weapons.CurrentAmmunition[(int)Constants.WeaponTypes.Pistol]);
		Assert.True(ShootDead(game, zombie) < 30);

		game.Frames(120);
		Assert.True(PlayerController.Instance.InventoryCounts[0] > coins);
	}

	[Fact]
	public void ASwitchChangesTheWeaponItsIconAndTheInjuryItsShotsGive()
	{
		Program game = Level();
		game.Run("press LevelGUIManager " + Constants.SELECT_WEAPON_1);

		Assert.Equal(Constants.WeaponTypes.ShotGun, Lm.Weapons.CurrentWeapon);
		tk2dSprite icon = GameObject.Find(StringTable.Get(7610)).transform.FindChild(StringTable.Get(7896)).GetComponent<tk2dSprite>();
		Assert.Equal(StringTable.Get(8077), icon.CurrentSprite.name);
		GameObject zombie = Lm.ProgressTracker.Enemies[0];
		ShootDead(game, zombie);
		Assert.True(zombie.GetComponent<EnemyInfo>().HasInjureType(InjureType.Shotgun));
	}

	[Fact]
	public void AnEmptyMagazineTakesAClipThenFallsBackToTheSmgWhichNeedsNone()
	{
		Level();
		Armory armory = Lm.Weapons;
		int[] clips = PlayerController.Instance.CurrentAmmoClips;
		armory.SelectWeapon(Constants.WeaponTypes.ShotGun);
		int shotgunClips = clips[1];

		armory.AddAmmunition(Constants.WeaponTypes.ShotGun, -6);
		Assert.Equal(6, armory.CurrentAmmunition[1]);
		Assert.Equal(shotgunClips - 1, clips[1]);

		clips[1] = 0;
		armory.AddAmmunition(Constants.WeaponTypes.ShotGun, -6);
		Assert.Equal(Constants.WeaponTypes.SMG, armory.CurrentWeapon);

		int smgClips = clips[0];
		armory.AddAmmunition(Constants.WeaponTypes.SMG, -12);
		Assert.Equal(12, armory.CurrentAmmunition[0]);
		Assert.Equal(smgClips, clips[0]);
	}

	[Fact]
	public void AMinePlacedAsTheRestoreDoesBlowsUpTheZombiesThatComeNear()
	{
		Program game = Level();
		// As LevelRestoreState.RestoreMines: from the pool, at the player's level, then placed.
		GameObject mine = PoolManager.Spawn(StringTable.Get(6034));
		mine.GetComponent<Mine>().Initialize(0);
		mine.transform.localPosition = Lm.LevelCenter;

		for (int i = 0; i < 600 && mine.renderer.enabled; i++)
			game.Frames(1);
		// It blows: its explosion plays out before it goes back to the pool.
		Assert.True(mine.activeSelf);
		for (int i = 0; i < 600 && mine.activeSelf; i++)
			game.Frames(1);
		Assert.False(mine.activeSelf);
		game.Frames(120);
		// No shot was fired: the kills are the mine's.
		Assert.Equal(12, Lm.Weapons.CurrentAmmunition[0]);
		Assert.True(Lm.PlayerStats.Stats.SecondaryCounter > 0);
	}

	[Fact]
	public void ATurretInTheSavedLevelComesBackOnContinueAndShootsTheRoundClear()
	{
		Games.Level(dataPath, new List<string>().Add);
		// The player's level save, typed: one turret of level 0 with 20 shots (LevelRestoreState).
		string backup = Path.Combine(dataPath, StringTable.Get(17450));
		File.WriteAllText(backup, File.ReadAllText(backup).Replace("<TrackObjectives>false", "<TrackObjectives>true").Replace("<Triggers />",
			"<Triggers><ObjectiveTrigger><Kind>Exit</Kind><Index>20</Index><Threshold>0</Threshold></ObjectiveTrigger></Triggers>"));
		Program game = Games.Pressed(dataPath, new List<string>().Add, "16639");
		GameObject turret = PoolManager.Spawned(StringTable.Get(6012)).Single();
		int coins = PlayerController.Instance.InventoryCounts[0];

		game.Run("press RoundGUIController 1315");
		for (int i = 0; i < 900 && Lm.GetGameState() != Constants.GameStateType.LEVEL_COMPLETE; i++)
			game.Frames(1);
		// No touch was typed: the turret's shots downed the round's zombies.
		Assert.Equal(Constants.GameStateType.LEVEL_COMPLETE, Lm.GetGameState());
		Assert.True(turret.transform.FindChild("TurretHead").GetComponent<TurretShoots>().RemainingShots < 20);
		Assert.True(PlayerController.Instance.InventoryCounts[0] > coins);
	}

	[Fact]
	public void ATurretTurnsToAZombieInRangeAndFiresOnlyOnceItFacesIt()
	{
		Program game = Games.Level(dataPath, new List<string>().Add);
		game.Frames(10);
		GameObject turret = PoolManager.Spawn(StringTable.Get(6012));
		Transform head = turret.transform.FindChild("TurretHead");
		TurretShoots gun = head.GetComponent<TurretShoots>();
		Lm.ProgressTracker.Enemies[0].transform.position = head.position + new Vector3(-4f, 0f, 0f);

		game.Frames(5);
		Assert.Equal(20, gun.RemainingShots);
		for (int i = 0; i < 60 && gun.RemainingShots == 20; i++)
			game.Frames(1);
		// The zombie is to its left: the head faces it (90 degrees) when the first shot leaves.
		Assert.Equal(19, gun.RemainingShots);
		Assert.InRange(head.rotation.eulerAngles.z, 80f, 100f);
	}
}
