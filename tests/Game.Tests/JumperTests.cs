/*
 * Plays a first round whose spawner is given a wave that brings a Jumper, and checks its states,
 * its shots and its death through the game's own damage path. Level builds that game in a data
 * folder of its own. Frame advances it one frame at a time and shoots every other zombie it has
 * already seen. State reads the Jumper's private current state by reflection, so its context id
 * can be traced frame by frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Gameplay;
using UnityEngine;
using Xunit;

// The Jumper jumps between points, turns, aims, shoots at the player and dies like the others.
public class JumperTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own save folder.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "jumper-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// An enemy is added here the first frame it is seen, so Frame only shoots it on a later frame.
	/// </summary>
	readonly HashSet<GameObject> started = new HashSet<GameObject>();

	static LevelManager Lm { get { return LevelManager.Instance; } }
	/// <summary>
	/// Used both as the pool key and as the name spawned Jumpers carry; Frame tells them apart by
	/// that name.
	/// </summary>
	static string Jumper { get { return StringTable.Get(1297); } }

	// A first round whose spawner runs a wave of the later rounds (MatrixTable44: its fourth row
	// brings a Jumper).
	Program Level()
	{
		Program game = Games.Level(dataPath, line => { });
		WaveKind[] waves = { WaveKind.MatrixTable44 };
		// The segment list replaces the spawner's own, so this round's waves come from
		// MatrixTable44.
		GameObject.Find(GameConstants.ENEMYGENERATOR).GetComponent<WavesManager>().SetSegments(ref waves);
		return game;
	}

	// One frame in which the other zombies (those already started) are shot, so only the Jumper plays.
	void Frame(Program game)
	{
		// ToArray takes a snapshot, so the loop does not walk the live list while shots land.
		foreach (GameObject enemy in Lm.ProgressTracker.Enemies.Where(e => e.name != Jumper && started.Contains(e)).ToArray())
			enemy.GetComponent<Life>().TakeDamage(100, InjureType.BULLET);
		started.UnionWith(Lm.ProgressTracker.Enemies);
		game.Frames(1);
	}

	static ActorState State(GameObject jumper)
	{
		return (ActorState)typeof(JumperMovement).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jumper.GetComponent<JumperMovement>());
	}

	[Fact]
	public void AWaveJumperJumpsNearThePlayerTurnsShootsHimAndItsKillCounts()
	{
		Program game = Level();
		for (int i = 0; i < 1000 && PoolManager.Spawned(Jumper).Count == 0; i++)
			Frame(game);
		// Single also asserts that the wave brought exactly one Jumper.
		GameObject jumper = PoolManager.Spawned(Jumper).Single();
		// Shield and health are summed, so a hit counts whichever of the two it takes.
		float life = Lm.PlayerHealth.CurrentShield + Lm.PlayerHealth.CurrentHealth;
		List<Defaults.JumperStateId> states = new List<Defaults.JumperStateId>();
		for (int i = 0; i < 3000 && !(states.Contains(Defaults.JumperStateId.TurnAround) && states.Contains(Defaults.JumperStateId.Shoot)); i++)
		{
			Frame(game);
			// A state is recorded only when it differs from the last one recorded, so states lists
			// transitions, not frames.
			if (states.Count == 0 || states[states.Count - 1] != State(jumper).GetContext())
				states.Add(State(jumper).GetContext());
			// Each landing point is near the player, between the lanes the zombies walk in.
			if (states[states.Count - 1] == Defaults.JumperStateId.WaitAnimation)
				Assert.True(Vector2.Distance(jumper.transform.position, Lm.LevelCenter) < 7f);
		}
		Assert.Equal(new[] { Defaults.JumperStateId.JumpTarget, Defaults.JumperStateId.Jump, Defaults.JumperStateId.WaitAnimation }, states.Take(3));
		Assert.Contains(Defaults.JumperStateId.TurnAround, states);
		Assert.Contains(Defaults.JumperStateId.Shoot, states);
		// Gives the shot time to reach the player before his life is compared.
		game.Frames(30);
		Assert.True(Lm.PlayerHealth.CurrentShield + Lm.PlayerHealth.CurrentHealth < life);

		uint kills = Lm.PlayerStats.Stats.SecondaryCounter;
		jumper.GetComponent<Life>().TakeDamage(100, InjureType.BULLET);
		game.Frames(60);
		// Exactly one more kill: a death counted twice would fail here.
		Assert.Equal(kills + 1, Lm.PlayerStats.Stats.SecondaryCounter);
		Assert.False(jumper.activeSelf);
	}

	[Fact]
	public void EveryStateIdTheStatesHandOnIsRegisteredUnderItsOwnState()
	{
		Program game = Level();
		GameObject jumper = PoolManager.Spawn(Jumper);
		jumper.transform.position = (Vector3)Lm.LevelCenter + new Vector3(-9f, 0.5f, 0f);
		Lm.ProgressTracker.AddZombieToGameArea(jumper);
		game.Frames(1);
		JumperMovement movement = jumper.GetComponent<JumperMovement>();
		// Enum.GetValues lists ids in value order, so the state left after the loop is the
		// highest-valued id, which the last assert expects to be Idle.
		foreach (Defaults.JumperStateId id in Enum.GetValues(typeof(Defaults.JumperStateId)))
		{
			Assert.True(movement.TrySwitchState(id));
			Assert.Equal(id, State(jumper).GetContext());
		}
		// An id no state has leaves the state as it is.
		Assert.False(movement.TrySwitchState((Defaults.JumperStateId)6));
		Assert.Equal(Defaults.JumperStateId.Idle, State(jumper).GetContext());
	}

	[Fact]
	public void AJumperBulletHurtsThePlayerOnceAtTheCentreAndGoesBack()
	{
		Program game = Level();
		PlayerLife life = Lm.PlayerHealth;
		float shield = life.CurrentShield;
		GameObject shot = PoolManager.Spawn("JumperBullet");
		shot.GetComponent<JumperBullet>().Launch((Vector3)Lm.LevelCenter + new Vector3(0.1f, 0.1f, 0f), 0f, Side.Left, string.Empty, 10, Quaternion.identity);
		game.Frames(3);
		// Damage 10 taken exactly once: two hits would leave the shield 20 lower.
		Assert.Equal(shield - 10f, life.CurrentShield);
		Assert.False(shot.activeSelf);
	}

	[Fact]
	public void AShotThatMissesFadesBackToThePoolOnceItsTrailHasDied()
	{
		Program game = Level();
		GameObject shot = PoolManager.Spawn("JumperBullet");
		// Fired from beside the player and away from him.
		shot.GetComponent<JumperBullet>().Launch((Vector3)Lm.LevelCenter + new Vector3(3f, 0f, 0f), 0.5f, Side.Right, string.Empty, 10, Quaternion.Euler(0f, 0f, -90f));
		game.Frames(30);
		// Still flying at frame 30, gone by frame 70: the return to the pool is bounded between
		// the two.
		Assert.True(shot.activeSelf);
		game.Frames(40);
		Assert.False(shot.activeSelf);
	}
}
