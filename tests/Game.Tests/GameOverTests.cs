using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// The game-over page with score, best and stage, its three ways out, and the records screen.
public class GameOverTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "gameover-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	static LevelManager Lm { get { return LevelManager.Instance; } }

	Program Menu()
	{
		Engine.Output = screen.Add;
		Program game = new Program(dataPath);
		game.Boot();
		SaveManager.Instance.Player.IntroPlayed = true;   // the tutorial done: Play leads to the level
		return game;
	}

	static void StartRound(Program game)
	{
		game.Frames(100);
		game.Run("press RoundGUIController 1315");
	}

	// Without shooting the wave takes every life, and with the paddles left alone every
	// defibrillator too.
	static void Lose(Program game)
	{
		for (int i = 0; i < 3000 && Application.loadedLevelName != LevelGUIManager.GameOverScene; i++)
			game.Frames(1);
		game.Frames(120);
	}

	[Fact]
	public void LosingShowsScoreAndStageAndANewBestStageIsKeptInTheSave()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 16639");
		StartRound(game);
		// The first wave killed (as shots would), its results, then the next round.
		game.Frames(450);
		while (Lm.GetGameState() == Constants.GameStateType.START_GAMEPLAY && Time.time < 120f)
		{
			foreach (GameObject enemy in Lm.ProgressTracker.Enemies.ToArray())
				enemy.GetComponent<Life>().TakeDamage(100, InjureType.Normal);
			game.Frames(60);
		}
		game.Run("press ObjectivesAndTokensGUIController 1315");
		game.Frames(200);
		int stage = Lm.PlayerStats.Stats.Stage;
		Assert.True(stage > 0);
		game.Run("press NextRoundGUIController 1315");
		Lose(game);

		Assert.Equal(LevelGUIManager.GameOverScene, Application.loadedLevelName);
		Assert.Contains("text GameOverScene/Emisora/1130/1172: " + StringTable.Get(17412) + StringTable.Get(1394) + PlayerController.Instance.Score, screen);
		Assert.Contains("text GameOverScene/Emisora/1130/1232: " + stage.ToString(StringTable.Get(1448)), screen);
		Assert.Equal((uint)stage, PlayerController.Instance.RandomSeed);
		Assert.Equal(stage, AudioPlayer.Notifier.ReportedStage);

		Menu();
		Assert.Equal((uint)stage, PlayerController.Instance.RandomSeed);
	}

	[Fact]
	public void RetryReplaysTheLevelNextLoadsTheMainLevelAndHomeTheMenu()
	{
		Program game = Menu();
		PlayerController.Instance.RandomSeed = 5;
		game.Run("press MainMenuSceneLogic 16639");
		StartRound(game);
		string level = Application.loadedLevelName;
		int round = PlayerController.Instance.Score;
		Lose(game);
		// No round cleared: stage 0 is no new best.
		Assert.Equal(5u, PlayerController.Instance.RandomSeed);

		game.Run("press GameOverGUIController 1332");
		Assert.Equal(level, Application.loadedLevelName);
		StartRound(game);
		Assert.Equal(round, PlayerController.Instance.Score);
		Lose(game);
		game.Run("press GameOverGUIController 1361");
		Assert.Equal(StringTable.Get(17179), Application.loadedLevelName);
		StartRound(game);
		Lose(game);
		game.Run("press GameOverGUIController 1315");
		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);
	}

	[Fact]
	public void RecordsUnlockAnAffordableEntryKeepItAfterARestartAndRefuseOthers()
	{
		Program game = Menu();
		PlayerController.Instance.GemCount = 12;
		game.Run("press MainMenuSceneLogic 16159");
		game.Frames(5);
		Assert.Equal(StringTable.Get(16159), Application.loadedLevelName);
		Assert.Equal(IndexTable.Values.Length, Engine.Objects().Count(o => o.GetComponents<Record>().Length > 0 && o.activeInHierarchy));
		// A record shows its name, and its price on a label of its own.
		Transform entry = Engine.Objects().Where(o => o.GetComponents<Record>().Length > 0)
			.Single(o => o.transform.FindChild("RecordValue").GetComponent<tk2dTextMesh>().text == "15").transform;
		Assert.Equal(Localizer2.Instance.GetLocalizedString("RecordSysName2RecordStree<i>Value"),
			entry.FindChild("RecordStree<i>Value").GetComponent<tk2dTextMesh>().text);

		// Entry 2 costs 15 gems: its star is switched off.
		game.Run("press RecordsSceneLogic Star2");
		Assert.Contains("locked RecordsSceneLogic Star2", screen);
		Assert.False(PlayerController.Instance.UnlockedWeapons[2]);

		// Entry 1 costs 10: unlocked, saved, and its detail shows; back closes it.
		GameObject detail = Engine.Objects().Single(o => o.name == StringTable.Get(17190));
		game.Run("press RecordsSceneLogic Star1");
		game.Frames(60);
		Assert.True(PlayerController.Instance.UnlockedWeapons[1]);
		Assert.True(detail.activeInHierarchy);
		game.Run("key Escape");
		game.Frames(2);
		Assert.False(detail.activeInHierarchy);
		game.Run("press RecordsSceneLogic 294");
		game.Frames(2);
		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);

		Menu();
		Assert.True(PlayerController.Instance.UnlockedWeapons[1]);
	}
}
