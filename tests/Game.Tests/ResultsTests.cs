/*
 * Plays rounds to their end and checks the results panel, tokens, bonus count, objectives and
 * continuing a level from its backup. FinishRound deals pistol damage to every listed enemy every
 * 30 frames until the state leaves START_GAMEPLAY; Time.time below 200 is the bound. It then runs
 * 200 frames so the results can play. NextRound presses through the results panel and the
 * next-round panel. Tokens reads the first three flags of the analytics tracker's data, which
 * these tests compare as the round's three tokens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// A round's results (objectives, tokens, rank, prizes), the objectives system, and
// continuing a level from its backup.
public class ResultsTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "results-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	static LevelManager Lm { get { return LevelManager.Instance; } }

	/// <summary>
	/// Take(3).ToArray makes a copy, so each read is a snapshot that Assert.Equal compares element
	/// by element.
	/// </summary>
	static bool[] Tokens { get { return AnalyticsManager.Instance.Tracker.Data.Flags.Take(3).ToArray(); } }

	Program Level()
	{
		Program game = Games.Level(dataPath, screen.Add);
		game.Frames(240);
		return game;
	}

	// Pistol shots through the enemies' damage path until the round ends, then the results play.
	static void FinishRound(Program game)
	{
		while (Lm.GetGameState() == Constants.GameStateType.START_GAMEPLAY && Time.time < 200f)
		{
			// Iterates over a copy, because damage can remove killed enemies from the live list
			// during the loop.
			foreach (GameObject enemy in Lm.ProgressTracker.Enemies.ToArray())
				enemy.GetComponent<Life>().TakeDamage(100, InjureType.BULLET);
			game.Frames(30);
		}
		game.Frames(200);
	}

	static void NextRound(Program game)
	{
		game.Run("press ObjectivesAndTokensGUIController 1315");
		game.Frames(200);
		game.Run("press NextRoundGUIController 1315");
		game.Frames(240);
	}

	[Fact]
	public void AFinishedRoundShowsItsResultsWithTokensAndReportThenGoesOn()
	{
		Program game = Level();
		FinishRound(game);

		Assert.Equal(Constants.GameStateType.LEVEL_COMPLETE, Lm.GetGameState());
		Assert.Contains(Engine.Objects(), o => o.name == "ObjAndTokensPanel" && o.activeInHierarchy);
		// The host prints each text change as the object's path, a colon and its text.
		Assert.Contains("text LevelGUI/ObjAndTokensPanel/2143/2173: 17412", screen);
		// A quick round without a death, under the first rank's score.
		Assert.Equal(new[] { false, true, true }, Tokens);
		// A bonus count of 2 matches the two tokens earned. The tracker records level 1, and its
		// size equals the computed score.
		Assert.Equal(2u, Lm.BonusCounter);
		Assert.Equal(1, AnalyticsManager.Instance.Tracker.Data.Level);
		Assert.Equal(Lm.PlayerStats.Stats.ComputedScore, AnalyticsManager.Instance.Tracker.Data.Size);

		game.Run("press ObjectivesAndTokensGUIController 1315");
		game.Frames(200);
		// Going on from the results leads to RESPAWN.
		Assert.Equal(Constants.GameStateType.RESPAWN, Lm.GetGameState());
	}

	[Fact]
	public void TokensFollowTheRanksScoreTheTimeAndSurvivalAndTheShopButtonOpensTheShop()
	{
		Program game = Level();
		int rank = (int)PlayerController.Instance.Rank;
		float score = RoundConfig.Scores[rank];
		// A threshold of 0 for the player's rank makes the score token certain. The finally block
		// restores the static table, which would otherwise stay changed for later tests.
		RoundConfig.Scores[rank] = 0f;
		try
		{
			// 125 damage and a round time one second past StarTimes[rank] cost the other two
			// tokens. That gives true, false, false and one bonus.
			Lm.PlayerHealth.TakeDamage(125, InjureType.Normal);
			Lm.PlayerStats.Stats.ElapsedRoundTime += RoundConfig.StarTimes[rank] + 1f;
			FinishRound(game);
			Assert.Equal(new[] { true, false, false }, Tokens);
			Assert.Equal(1u, Lm.BonusCounter);
		}
		finally
		{
			RoundConfig.Scores[rank] = score;
		}

		// Button 2576 loads the scene StringTable.Get(2651) within 30 frames.
		game.Run("press ObjectivesAndTokensGUIController 2576");
		game.Frames(30);
		Assert.Equal(StringTable.Get(2651), Application.loadedLevelName);
	}

	[Fact]
	public void KillsGrowAnObjectiveItsCompletionPaysAndProgressOutlivesARestart()
	{
		Program game = Level();
		FinishRound(game);
		NextRound(game);
		// Kills count from the second round on (the first round's end opens them).
		Objective fifty = GameData.Instance.ActiveObjectives[Constants.ObjectiveType.Kill_Zombies_50_Pistol];
		// 49 leaves the fifty-kill objective one kill short, so the next round completes it. It is
		// then removed, the shotgun one is added, and the 200-kill tracker holds this round's 6
		// kills.
		fifty.Tracker.Current = 49;
		int coins = PlayerController.Instance.InventoryCounts[0];
		FinishRound(game);

		Objective twoHundred = GameData.Instance.ActiveObjectives[Constants.ObjectiveType.Kill_Zombies_200_Pistol];
		Assert.Equal(6u, twoHundred.Tracker.Current);
		Assert.False(GameData.Instance.ActiveObjectives.ContainsKey(Constants.ObjectiveType.Kill_Zombies_50_Pistol));
		Assert.True(GameData.Instance.ActiveObjectives.ContainsKey(Constants.ObjectiveType.Kill_Zombies_50_Shotgun));
		// Coins grow by 500 plus 6, the same 6 as the kill count on the tracker.
		Assert.Equal(coins + 6 + 500, PlayerController.Instance.InventoryCounts[0]);

		// Clearing the in-memory objectives before rebooting makes sure the values checked come
		// from the save.
		GameData.Instance.ActiveObjectives.Clear();
		new Program(dataPath).Boot();
		Assert.Equal(6u, GameData.Instance.ActiveObjectives[Constants.ObjectiveType.Kill_Zombies_200_Pistol].Tracker.Current);
		Assert.Equal(coins + 6 + 500, PlayerController.Instance.InventoryCounts[0]);
	}

	[Fact]
	public void LeavingMidLevelAndPlayingAgainContinuesTheRoundWithItsHealth()
	{
		Program game = Level();
		Lm.PlayerHealth.TakeDamage(60, InjureType.Normal);
		FinishRound(game);
		// The health left after the damage and the round must be below 100, and the backup must
		// give the same value back later.
		int health = Lm.PlayerHealth.CurrentHealth;
		Assert.True(health < 100);
		NextRound(game);
		Assert.Equal(2, PlayerController.Instance.Score);

		// A fresh boot on the same folder stands for leaving in the middle of the level.
		game = new Program(dataPath);
		game.Boot();
		SaveManager.Instance.Player.IntroPlayed = true;   // the tutorial done: Play leads to the level
		game.Run("press MainMenuSceneLogic 16639");
		game.Frames(100);
		// Play restores the level from its backup, with score and health. The round panel press
		// then resumes the round with enemies.
		Assert.Equal(Constants.GameStateType.LEVEL_RESTORE, Lm.GetGameState());
		Assert.Equal(2, PlayerController.Instance.Score);
		Assert.Equal(health, Lm.PlayerHealth.CurrentHealth);

		game.Run("press RoundGUIController 1315");
		game.Frames(240);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
		Assert.True(Lm.ProgressTracker.Enemies.Count > 0);
	}

	[Fact]
	public void TheFactoryBuildsEachObjectiveTypeAsItself()
	{
		// Walks every enum value from the first to the last, inclusive. The type name is the
		// assert message, so a failure names the type that went wrong.
		for (Constants.ObjectiveType type = Constants.ObjectiveType.Kill_Zombies_50_Pistol; type <= Constants.ObjectiveType.Platinum_Objective; type++)
		{
			Objective objective = new ObjectiveFactory().Create(type);
			Assert.True(objective != null && objective.ObjectiveKind == type && objective.Tracker.Target > 0, type.ToString());
		}
	}
}
