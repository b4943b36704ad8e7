using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Gameplay;
using UnityEngine;
using Xunit;

// A level played from the main menu's Play: waves walk in and attack, die, rounds follow.
public class LevelTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "level-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	// Play, then the round panel's button starts the first round.
	Program Level()
	{
		Program game = Games.Level(dataPath, screen.Add);
		return game;
	}

	static LevelManager Lm { get { return LevelManager.Instance; } }

	static List<GameObject> Enemies { get { return Lm.ProgressTracker.Enemies; } }

	// Kills through the enemies' own damage path, as a shot would; the death clip then ends.
	static void KillAll(Program game)
	{
		foreach (GameObject enemy in Enemies.ToArray())
			enemy.GetComponent<Life>().TakeDamage(100, InjureType.Normal);
		game.Frames(60);
	}

	[Fact]
	public void PlayBringsAWaveThatWalksInAndWearsThePlayerDownToTheDefibrillator()
	{
		Program game = Level();
		Assert.Equal(StringTable.Get(17179), Application.loadedLevelName);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());

		game.Frames(90);
		GameObject walker = Enemies[Enemies.Count - 1];
		float far = Vector2.Distance(walker.transform.position, Lm.LevelCenter);
		game.Frames(60);
		Assert.True(Vector2.Distance(walker.transform.position, Lm.LevelCenter) < far);

		game.Frames(300);
		Assert.True(Lm.PlayerHealth.CurrentHealth < 100 || Lm.PlayerHealth.Lives < 3);
		screen.Clear();
		game.Run("show");
		Assert.Contains(screen, line => line.StartsWith(StringTable.Get(9638) + " [" + StringTable.Get(6968) + "] at ("));

		for (int i = 0; i < 1500 && Lm.PlayerHealth.Lives > 0; i++)
			game.Frames(1);
		Assert.Equal(0, Lm.PlayerHealth.Lives);
		// Out of lives: the defibrillator panel is up (PauseAndContinueTests plays it).
		Assert.Contains(Engine.Objects(), o => o.name == "DefibrillatorPanel" && o.activeInHierarchy);
	}

	[Fact]
	public void AKilledWaveCountsItsKillsPaysAndTheNextRoundBegins()
	{
		Program game = Level();
		int coins = PlayerController.Instance.InventoryCounts[0];
		game.Frames(450);
		int spawned = (int)Lm.PlayerStats.Stats.PrimaryCounter;
		while (Lm.GetGameState() == Constants.GameStateType.START_GAMEPLAY && Time.time < 120f)
			KillAll(game);

		Assert.Equal(Constants.GameStateType.LEVEL_COMPLETE, Lm.GetGameState());
		Assert.Equal(6u, Lm.PlayerStats.Stats.SecondaryCounter);
		Assert.True(spawned > 1);
		Assert.Equal(coins + 6 * DamageTable.KillRewards[(int)ZombieKind.Zombie], PlayerController.Instance.InventoryCounts[0]);

		game.Run("press ObjectivesAndTokensGUIController 1315");
		game.Frames(200);
		Assert.Equal(Constants.GameStateType.RESPAWN, Lm.GetGameState());
		Assert.Equal(2, PlayerController.Instance.Score);
		game.Run("press NextRoundGUIController 1315");
		game.Frames(90);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
		Assert.Equal(0u, Lm.PlayerStats.Stats.SecondaryCounter);
		Assert.True(Enemies.Count > 0);
		// The round's zombies are the first round's, taken again from the pool: they walk, not dead.
		Assert.All(Enemies, e => Assert.Equal(StringTable.Get(6968), e.GetComponent<tk2dSprite>().CurrentSprite.name));
	}

	// The round the README names (the level save's Stage) opens with the wave that brings
	// Zombie5 and the Jumper, so they walk in within seconds.
	[Fact]
	public void Round31BringsZombie5AndTheJumperInItsFirstSeconds()
	{
		Level();
		string save = Path.Combine(dataPath, StringTable.Get(17450));
		File.WriteAllText(save, File.ReadAllText(save).Replace("<Stage>1<", "<Stage>31<"));
		Program game = Games.Pressed(dataPath, screen.Add, "16639");
		game.Run("press RoundGUIController 1315");
		game.Frames(450);
		Assert.Equal(31, PlayerController.Instance.Score);
		Assert.NotEmpty(PoolManager.Spawned(StringTable.Get(9696)));
		Assert.NotEmpty(PoolManager.Spawned(StringTable.Get(1297)));
	}

	[Fact]
	public void TheWaveStaysOpenWhileOneZombieLives()
	{
		Program game = Level();
		game.Frames(450);
		while (Lm.PlayerStats.Stats.PrimaryCounter < 6)
			game.Frames(30);
		game.Frames(5);
		GameObject last = Enemies[Enemies.Count - 1];
		foreach (GameObject enemy in Enemies.ToArray())
			if (enemy != last)
				enemy.GetComponent<Life>().TakeDamage(100, InjureType.Normal);
		game.Frames(300);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());

		last.GetComponent<Life>().TakeDamage(100, InjureType.Normal);
		game.Frames(200);
		Assert.Equal(Constants.GameStateType.LEVEL_COMPLETE, Lm.GetGameState());
	}

	// Each kind's death effect takes the sprite's opaque colour, on its first life and after
	// the pool gives it again.
	[Fact]
	public void ADeathEffectIsSeenOnEveryLife()
	{
		Program game = Level();
		foreach (int pool in new[] { 9651, 1284, 9696, 1297 })
		{
			GameObject first = PoolManager.Spawn(StringTable.Get(pool));
			for (int life = 0; life < 2; life++)
			{
				// The second life is the same object, taken again from the pool.
				GameObject enemy = life == 0 ? first : PoolManager.Spawn(StringTable.Get(pool));
				Assert.Same(first, enemy);
				enemy.transform.position = (Vector3)Lm.LevelCenter + new Vector3(-9f, 0.5f, 0f);
				Lm.ProgressTracker.AddZombieToGameArea(enemy);
				game.Frames(1);
				EnemyDeath death = enemy.GetComponent<EnemyDeath>();
				enemy.GetComponent<Life>().TakeDamage(10000, InjureType.BULLET);
				ParticleSystem effect = (ParticleSystem)death.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
					.Single(f => f.FieldType == typeof(ParticleSystem)).GetValue(death);
				Assert.Equal(1f, effect.startColor.a);
				for (int i = 0; i < 200 && enemy.activeSelf; i++)
					game.Frames(1);
				Assert.False(enemy.activeSelf);
			}
		}
	}

	// A Zombie3 killed in slowed time drops no bomb.
	[Fact]
	public void AZombie3KilledInSlowedTimeDropsNothing()
	{
		Program game = Level();
		GameObject enemy = PoolManager.Spawn(StringTable.Get(9666));
		enemy.transform.position = (Vector3)Lm.LevelCenter + new Vector3(-9f, 0.5f, 0f);
		Lm.ProgressTracker.AddZombieToGameArea(enemy);
		game.Frames(1);
		Time.timeScale = 0.5f;
		enemy.GetComponent<Life>().TakeDamage(10000, InjureType.BULLET);
		for (int i = 0; i < 300 && enemy.activeSelf; i++)
			game.Frames(1);
		Assert.False(enemy.activeSelf);
		Assert.Empty(PoolManager.Spawned(StringTable.Get(7420)));
	}

	// A Zombie4 or Zombie5 taken again from the pool lives on when its spawn clip ends.
	[Fact]
	public void APooledZombieOutlivesTheEndOfItsSpawnClip()
	{
		Program game = Level();
		foreach (int pool in new[] { 9681, 9696 })
		{
			GameObject enemy = PoolManager.Spawn(StringTable.Get(pool));
			game.Frames(1);
			enemy.GetComponent<Life>().TakeDamage(10000, InjureType.BULLET);
			for (int i = 0; i < 200 && enemy.activeSelf; i++)
				game.Frames(1);
			Assert.Same(enemy, PoolManager.Spawn(StringTable.Get(pool)));
			uint kills = Lm.PlayerStats.Stats.SecondaryCounter;
			// The spawn clip plays once: as tk2d, its end calls the sprite's handler.
			tk2dAnimatedSprite sprite = enemy.GetComponent<tk2dAnimatedSprite>();
			sprite.animationCompleteDelegate(sprite, 0);
			game.Frames(30);
			Assert.True(enemy.activeSelf);
			Assert.Equal(kills, Lm.PlayerStats.Stats.SecondaryCounter);
		}
	}

	[Fact]
	public void AHitTakesTheShieldThenHealthAndADeathSpendsALife()
	{
		Level();
		PlayerLife life = Lm.PlayerHealth;
		life.TakeDamage(30, InjureType.Normal);
		Assert.Equal(0f, life.CurrentShield);
		Assert.Equal(95, life.CurrentHealth);

		life.TakeDamage(95, InjureType.Normal);
		Assert.Equal(2, life.Lives);
		Assert.Equal(100, life.CurrentHealth);
	}
}
