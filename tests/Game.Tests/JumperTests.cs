using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Gameplay;
using UnityEngine;
using Xunit;

// Issue 7: the Jumper jumps between points, turns, aims, shoots at the player and dies like the others.
public class JumperTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "jumper-" + Guid.NewGuid().ToString("N"));

	static LevelManager Lm { get { return LevelManager.Instance; } }

	// A first round with a Jumper spawned into it as SpawnZombies spawns one (they come from round ~29).
	GameObject LevelWithJumper(Program game)
	{
		Engine.Output = line => { };
		game.Boot();
		game.Run("press MainMenuSceneLogic 16639");
		game.Frames(100);
		game.Run("press RoundGUIController 1315");
		game.Frames(10);
		GameObject jumper = PoolManager.Spawn(StringTable.Get(1297));
		jumper.transform.position = new Vector3(-9f, 0.5f, 0f);
		Lm.PlayerStats.Stats.PrimaryCounter += 1;
		Lm.ProgressTracker.AddZombieToGameArea(jumper);
		return jumper;
	}

	static string State(GameObject jumper)
	{
		object state = typeof(JumperMovement).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jumper.GetComponent<JumperMovement>());
		return state == null ? "" : state.GetType().Name;
	}

	[Fact]
	public void AJumperCyclesThroughItsStatesShootsAndItsKillCounts()
	{
		Program game = new Program(dataPath);
		GameObject jumper = LevelWithJumper(game);
		List<string> states = new List<string>();
		for (int i = 0; i < 900; i++)
		{
			// The wave's own zombies are cleared so only the Jumper plays.
			foreach (GameObject enemy in Lm.ProgressTracker.Enemies.Where(e => e != jumper).ToArray())
				enemy.GetComponent<Life>().TakeDamage(100, InjureType.BULLET);
			game.Frames(1);
			if (states.Count == 0 || states[states.Count - 1] != State(jumper))
				states.Add(State(jumper));
		}
		Assert.Equal("JumpTargetState", states[0]);
		Assert.Equal("Jumping", states[1]);
		Assert.Equal("WaitAnimationState", states[2]);
		Assert.Contains("TurnAroundState", states);
		Assert.Contains("IdleState", states);
		Assert.Contains("ShootingState", states);
		Assert.Contains(Engine.Objects(), o => o.name == "JumperBullet");
		Assert.True(jumper.transform.position.x > -9f);

		uint kills = Lm.PlayerStats.Stats.SecondaryCounter;
		jumper.GetComponent<Life>().TakeDamage(100, InjureType.BULLET);
		game.Frames(60);
		Assert.Equal(kills + 1, Lm.PlayerStats.Stats.SecondaryCounter);
		Assert.False(jumper.activeSelf);
	}

	[Fact]
	public void AJumperBulletHurtsThePlayerOnceAtTheCentreAndGoesBack()
	{
		Program game = new Program(dataPath);
		LevelWithJumper(game);
		PlayerLife life = Lm.PlayerHealth;
		float shield = life.CurrentShield;
		GameObject shot = PoolManager.Spawn("JumperBullet");
		shot.GetComponent<JumperBullet>().Launch((Vector3)Lm.LevelCenter + new Vector3(0.1f, 0.1f, 0f), 0f, Side.Left, string.Empty, 10, Quaternion.identity);
		game.Frames(3);
		Assert.Equal(shield - 10f, life.CurrentShield);
		Assert.False(shot.activeSelf);
	}
}
