/*
 * Plays a level through the scripted host and checks losing every life, the defibrillator,
 * pausing, the weapon selector and leaving. Level boots straight into a level and runs 240 frames
 * so that the round is under way. Lm reads LevelManager.Instance again on every use, because a
 * retry or scene load replaces it. Showing looks through all engine objects for an active one with
 * a given name. The frame loops all have upper bounds, so a state that never arrives fails the
 * assert instead of hanging the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// The defibrillator continue, the pause menu, the in-level weapon selector, leaving a level.
public class PauseAndContinueTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "pause-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	// Play, then the round panel's button starts the first round; a few seconds of it.
	Program Level()
	{
		Program game = Games.Level(dataPath, screen.Add);
		game.Frames(240);
		return game;
	}

	/// <summary>
	/// A property rather than a stored field: after a retry it returns the new manager, which the
	/// retry test checks with NotSame.
	/// </summary>
	static LevelManager Lm { get { return LevelManager.Instance; } }

	static bool Showing(string name)
	{
		// This uses activeInHierarchy, so a panel whose parent is inactive counts as not showing.
		return Engine.Objects().Any(o => o.name == name && o.activeInHierarchy);
	}

	// Without shooting the wave takes all three lives.
	static void LoseAllLives(Program game)
	{
		// Stops on the first frame with no lives left, with at most 1500 frames. The two extra
		// frames let the panel open.
		for (int i = 0; i < 1500 && Lm.PlayerHealth.Lives > 0; i++)
			game.Frames(1);
		game.Frames(2);
	}

	static void PressPaddles(Program game)
	{
		// The defibrillator needs both paddle buttons pressed in turn.
		game.Run("press DefibrillatorGUIController 799");
		game.Run("press DefibrillatorGUIController 834");
	}

	[Fact]
	public void OutOfLivesTheDefibrillatorOpensAndPaddlesTimedOnTheBlinkRevive()
	{
		Program game = Level();
		LoseAllLives(game);
		Assert.True(Showing("DefibrillatorPanel"));
		// The count is unsigned, hence 2u.
		Assert.Equal(2u, Lm.PlayerHealth.Defibrillators);

		// The charge has not reached the blink yet: a pair of presses only shakes the paddles.
		PressPaddles(game);
		Assert.Equal(0, Lm.PlayerHealth.Lives);

		// Presses both paddles every third frame, up to 100 times (300 frames), and stops at the
		// first pair that revives. Exactly one life must come back.
		for (int i = 0; i < 100 && Lm.PlayerHealth.Lives == 0; i++)
		{
			game.Frames(3);
			PressPaddles(game);
		}
		Assert.Equal(1, Lm.PlayerHealth.Lives);
		Assert.True(Lm.PlayerHealth.CurrentHealth > 0);
		// Sixty frames let the panel close and the time scale return to 1.
		game.Frames(60);
		Assert.False(Showing("DefibrillatorPanel"));
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PaddlesNeverPressedUseUpTheDefibrillatorsAndEndTheGame()
	{
		Program game = Level();
		LoseAllLives(game);
		// With no presses the charges run out. Up to 900 frames are allowed for the game-over
		// scene, and the host prints "scene " plus the name on each load.
		for (int i = 0; i < 900 && Application.loadedLevelName != LevelGUIManager.GameOverScene; i++)
			game.Frames(1);
		Assert.Equal(LevelGUIManager.GameOverScene, Application.loadedLevelName);
		Assert.Contains("scene " + LevelGUIManager.GameOverScene, screen);
	}

	[Fact]
	public void EscapeOrTheAppLosingFocusPausesTheWorldAndBackResumes()
	{
		Program game = Level();
		// The last enemy serves as a marker: if its position stays the same, the world is not
		// moving.
		GameObject walker = Lm.ProgressTracker.Enemies.Last();
		game.Run("key Escape");
		Assert.Equal(Constants.GameStateType.PAUSE, Lm.GetGameState());
		Assert.True(Showing("PausePanel"));
		Vector3 at = walker.transform.position;
		// Sixty paused frames must leave it where it was. After "back" and 30 frames it must have
		// moved.
		game.Frames(60);
		Assert.Equal(at, walker.transform.position);

		game.Run("press PauseGUIController back");
		game.Frames(30);
		Assert.False(Showing("PausePanel"));
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
		Assert.NotEqual(at, walker.transform.position);

		// Engine.Pause(true) stands for the app losing focus. It must reach PAUSE with time scale
		// 0 without any key press.
		Engine.Pause(true);
		Assert.Equal(Constants.GameStateType.PAUSE, Lm.GetGameState());
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuSwitchesSoundAndVibration()
	{
		Program game = Level();
		game.Run("key Escape");
		// Takes three flags before the two presses. The first two must flip and the third must
		// stay the same. The IsMuted change is also mirrored into the save's IsAutoAim.
		bool sound = CheckpointManager.Instance.IsPrimaryUnlocked;
		bool vibration = PlayerController.Instance.IsMuted;
		bool doubleScore = PlayerController.Instance.VibrationEnabled;
		game.Run("press PauseGUIController sound");
		game.Run("press PauseGUIController vibration");
		Assert.Equal(!sound, CheckpointManager.Instance.IsPrimaryUnlocked);
		// The main menu's vibration setting, kept in the save; the score bonus stays as it was.
		Assert.Equal(!vibration, PlayerController.Instance.IsMuted);
		Assert.Equal(!vibration, SaveManager.Instance.Player.IsAutoAim);
		Assert.Equal(doubleScore, PlayerController.Instance.VibrationEnabled);
		// The label is StringTable.Get(17412) plus the score in "N0" format, which groups
		// thousands by the current culture (12345 gives "12,345" in en-US).
		Assert.Equal(StringTable.Get(17412) + " : " + PlayerController.Instance.Score.ToString("N0"),
			GameObject.Find("LevelGUI/PausePanel/Coins").GetComponent<tk2dTextMesh>().text);
		// The sprite is chosen from the value read before the press: true before gives
		// ButtonSoundOff.
		Assert.Equal(sound ? "ButtonSoundOff" : "ButtonSoundOn",
			GameObject.Find("LevelGUI/PausePanel/VolumeButton/SpeakerSprite").GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void PauseRetryResetsTheRoundAndLoadsTheLevelAgain()
	{
		Program game = Level();
		// Keeps the old manager so the test can show that the reload built a new one.
		LevelManager first = Lm;
		game.Run("key Escape");
		game.Run("press PauseGUIController retry");
		game.Frames(100);
		Assert.Equal(StringTable.Get(13528), Application.loadedLevelName);
		Assert.NotSame(first, Lm);
		Assert.True(Showing("RoundPanel"));
		// After the reload the round panel must be pressed again before play starts.
		game.Run("press RoundGUIController 1315");
		game.Frames(60);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
	}

	[Fact]
	public void PauseQuitAsksAndAYesReturnsToTheMenu()
	{
		Program game = Level();
		game.Run("key Escape");
		game.Run("press PauseGUIController menu");
		Assert.True(Showing("ExitGameplayMessage"));
		// "o" confirms the exit message, and 100 frames load the menu scene.
		game.Run("press ExitGameplayMessage o");
		game.Frames(100);
		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);

		// The menu takes input again: Play starts a level.
		game.Run("press MainMenuSceneLogic 16639");
		// A level loading from the Play press proves the menu takes input again.
		game.Frames(100);
		Assert.Equal(StringTable.Get(17179), Application.loadedLevelName);
	}

	[Fact]
	public void TheWeaponSelectorEquipsAWeaponAndRefusesAPurchaseThePlayerCannotPay()
	{
		Program game = Level();
		// Off the core game scene (Play's level) the chosen weapon stays in play: the retried level.
		game.Run("key Escape");
		game.Run("press PauseGUIController retry");
		game.Frames(100);
		game.Run("press RoundGUIController 1315");
		game.Frames(240);
		// In this scene the PAUSE button opens the weapon selector and stops time.
		game.Run("press LevelGUIManager PAUSE");
		Assert.True(Showing("WeaponSelectorPanel"));
		Assert.Equal(0f, Time.timeScale);

		// 299 coins are one short, so nothing changes. With exactly 300 the purchase goes through
		// and leaves 0, so the price is 300 and buying needs coins at least equal to it.
		PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Coins] = 299;
		game.Run("press WeaponSelectorGUIController RocketLauncher");
		Assert.Equal(299, PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Coins]);
		Assert.Equal(0, PlayerController.Instance.GetNamedCounter(Constants.RocketLauncher));

		PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Coins] = 300;
		game.Run("press WeaponSelectorGUIController RocketLauncher");
		Assert.Equal(0, PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Coins]);
		Assert.Equal(1, PlayerController.Instance.GetNamedCounter(Constants.RocketLauncher));

		// Choosing Secondary equips it and closes the selector.
		game.Run("press WeaponSelectorGUIController Secondary");
		Assert.Equal(Constants.WeaponTypes.Secondary, Lm.Weapons.CurrentWeapon);
		Assert.False(Showing("WeaponSelectorPanel"));
	}

	[Fact]
	public void ACardsMessageShowsInTheFeedbackLine()
	{
		Program game = Level();
		// Clearing first means only lines printed after the card press are searched.
		screen.Clear();
		game.Run("press LevelGUIManager USE_PASSIVE");
		game.Frames(5);
		Assert.Contains("text FeedbackMessage: " + StringTable.Get(17412), screen);
	}
}
