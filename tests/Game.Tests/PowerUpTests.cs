/*
 * Checks power-up drops, the medikit and the bomb in a running level, along with buying them with
 * gems. Level boots with its output thrown away into a new list and runs 150 frames. The tests set
 * inventory counts directly on PlayerController, press the secondary buttons through the host, and
 * then boot a fresh Program on the same folder to see what was saved. The gem prices follow from
 * the counts: a medikit takes 3 (10 to 7) and a bomb takes 5 (20 to 15).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Gameplay;
using UnityEngine;
using Xunit;

// Power-up drops, the medikit, the bomb and their gem purchases, from the host.
public class PowerUpTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "powerup-" + Guid.NewGuid().ToString("N"));

	Program Level()
	{
		Program game = Games.Level(dataPath, new List<string>().Add);
		game.Frames(150);
		return game;
	}

	static LevelManager Lm { get { return LevelManager.Instance; } }

	[Fact]
	public void AKillsBombDropFallsAndATapOnItAddsAnExplosion()
	{
		Program game = Level();
		int bombs = PlayerController.Instance.ExplosionCounter;
		// Spawns the drop 3 units right of the centre and takes it as the first pooled object
		// listed under StringTable.Get(7420). Twenty frames let it fall.
		Vector2 where = Lm.LevelCenter + new Vector2(3f, 0f);
		Lm.EffectsManager.TrySpawnPowerUp(where, Constants.PowerUpType.Bomb, 100f);
		GameObject drop = PoolManager.Spawned(StringTable.Get(7420))[0];
		game.Frames(20);

		// InvariantCulture keeps a dot as the decimal mark, so a coordinate such as 3.5 reaches
		// the host as "3.5" and not "3,5".
		game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", where.x, where.y));
		game.Frames(20);
		Assert.Equal(bombs + 1, PlayerController.Instance.ExplosionCounter);
		// The tapped drop is switched off after it adds one explosion.
		Assert.False(drop.activeSelf);
	}

	[Fact]
	public void NoBombDropsWhileTheStockIsFull()
	{
		Level();
		// With the stock already at GameLimits.MaxExplosions, TrySpawnPowerUp must spawn nothing.
		PlayerController.Instance.AddExplosions(GameLimits.MaxExplosions);
		Lm.EffectsManager.TrySpawnPowerUp(Lm.LevelCenter, Constants.PowerUpType.Bomb, 100f);
		Assert.Empty(PoolManager.Spawned(StringTable.Get(7420)));
	}

	[Fact]
	public void AMedikitHealsAndTheBombKillsTheZombiesNearTheCentre()
	{
		Program game = Level();
		// The pointer is reached through four child names from a fixed root, and its rotation
		// follows health.
		Transform pointer = GameObject.Find(StringTable.Get(7631)).transform.FindChild(StringTable.Get(7698)).FindChild(StringTable.Get(7713)).FindChild(StringTable.Get(7728));
		Quaternion full = pointer.rotation;
		// The medikit button is switched off at full health and on once hurt.
		Button medikit = pointer.parent.parent.FindChild(StringTable.Get(7786)).GetComponent<Button>();
		Assert.True(medikit.Selected);
		// Fifty damage moves the pointer and switches the button on. Then the press restores
		// MaxHealth, uses one kit and puts the pointer back at exactly its full rotation.
		Lm.PlayerHealth.TakeDamage(50, InjureType.Normal);
		Assert.NotEqual(full, pointer.rotation);
		Assert.False(medikit.Selected);
		int medikits = PlayerController.Instance.MediKitCounter;
		game.Run("press LevelGUIManager " + Constants.MEDIKIT_SECONDARY_STR);
		Assert.Equal(Lm.PlayerHealth.MaxHealth, Lm.PlayerHealth.CurrentHealth);
		Assert.Equal(medikits - 1, PlayerController.Instance.MediKitCounter);
		Assert.Equal(full, pointer.rotation);

		// The wave walks in from where it spawned; the bomb waits for the first zombies to come near.
		List<GameObject> near = new List<GameObject>();
		// Waits up to 300 frames until some enemy is within 5 units of LevelCenter. The list is
		// fixed at that moment, and only those enemies are checked after the bomb.
		for (int i = 0; i < 300 && near.Count == 0; i++)
		{
			game.Frames(1);
			near = Lm.ProgressTracker.Enemies.FindAll(e => Vector2.Distance(e.transform.position, Lm.LevelCenter) < 5f);
		}
		Assert.NotEmpty(near);
		game.Run("press LevelGUIManager " + Constants.EXPLOSION_SECONDARY_STR);
		game.Frames(40);
		// After 40 frames each of them must be dead or switched off.
		Assert.All(near, e => Assert.True(e.GetComponent<EnemyDeath>().isDead || !e.activeSelf));
	}

	[Fact]
	public void WithNoMedikitLeftGemsBuyOneOnlyWhenThereAreEnough()
	{
		Program game = Level();
		int[] counts = PlayerController.Instance.InventoryCounts;
		// Adding the negative of the stock empties it, so the press has to buy. Two gems are too
		// few: gems and health stay as they were.
		PlayerController.Instance.AddMediKits(-PlayerController.Instance.MediKitCounter);
		counts[Constants.GEMS_INDEX] = 2;
		Lm.PlayerHealth.TakeDamage(50, InjureType.Normal);
		game.Run("press LevelGUIManager " + Constants.MEDIKIT_SECONDARY_STR);
		Assert.Equal(2, counts[Constants.GEMS_INDEX]);
		Assert.True(Lm.PlayerHealth.CurrentHealth < Lm.PlayerHealth.MaxHealth);

		// With 10 gems the press heals and leaves 7.
		counts[Constants.GEMS_INDEX] = 10;
		game.Run("press LevelGUIManager " + Constants.MEDIKIT_SECONDARY_STR);
		Assert.Equal(7, counts[Constants.GEMS_INDEX]);
		Assert.Equal(Lm.PlayerHealth.MaxHealth, Lm.PlayerHealth.CurrentHealth);

		// A fresh boot on the same folder loads 7 again, so the purchase was saved at once.
		new Program(dataPath).Boot();
		Assert.Equal(7, PlayerController.Instance.InventoryCounts[Constants.GEMS_INDEX]);
	}

	[Fact]
	public void WithNoBombLeftGemsBuyOneThatGoesOffAtOnceAndLeavesNoneInStock()
	{
		Program game = Level();
		int[] counts = PlayerController.Instance.InventoryCounts;
		// The bomb stock is emptied, so 20 gems buy one for 5. It goes off at once (the Explosion
		// object is active), so the counter stays 0.
		PlayerController.Instance.AddExplosions(-PlayerController.Instance.ExplosionCounter);
		counts[Constants.GEMS_INDEX] = 20;
		game.Run("press LevelGUIManager " + Constants.EXPLOSION_SECONDARY_STR);
		Assert.Equal(15, counts[Constants.GEMS_INDEX]);
		Assert.Equal(0, PlayerController.Instance.ExplosionCounter);
		Assert.True(GameObject.Find("Explosion").activeSelf);

		new Program(dataPath).Boot();
		Assert.Equal(15, PlayerController.Instance.InventoryCounts[Constants.GEMS_INDEX]);
		Assert.Equal(0, PlayerController.Instance.ExplosionCounter);
	}

	[Fact]
	public void OutsideTheTutorialTheShotgunCardsOnlyAddAmmunition()
	{
		Program game = Level();
		// Holds the level's live array, so zeroing a slot here and checking it later both act on
		// the game's own ammunition.
		int[] ammunition = Lm.Weapons.CurrentAmmunition;
		ammunition[(int)Constants.WeaponTypes.CONVECTRON] = 0;

		// Two card presses outside the tutorial keep START_GAMEPLAY and refill CONVECTRON above
		// zero.
		game.Run("press LevelGUIManager " + Constants.USE_CARD_3_2);
		game.Run("press LevelGUIManager " + Constants.USE_CARD_4_1);

		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
		Assert.True(ammunition[(int)Constants.WeaponTypes.CONVECTRON] > 0);
	}
}
