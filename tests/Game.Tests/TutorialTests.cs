using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// A new player's first Play is the tutorial level (scene 3579): banner, steps, and its
// end marking the save.
public class TutorialTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "tutorial-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	Program Tutorial()
	{
		return Games.Pressed(dataPath, screen.Add, "16639");
	}

	static LevelManager Lm { get { return LevelManager.Instance; } }

	// Runs until the step shows its message (at most 30 s), then closes it.
	static void CloseMessage(Program game)
	{
		for (int i = 0; i < 900 && !PageNavigator.Instance.HasCurrentPage; i++)
			game.Frames(1);
		game.Run("press TutorialMessage o");
	}

	static string[] Steps(List<string> screen)
	{
		return screen.Where(l => l.StartsWith("analytics ") && l.EndsWith(" (timed)")).Select(l => l.Split(' ')[1]).ToArray();
	}

	[Fact]
	public void ANewPlayersFirstPlayIsTheTutorialWhoseStepsFollowThePlayerAndItsEndIsSaved()
	{
		Program game = Tutorial();
		Assert.Equal(StringTable.Get(3579), Application.loadedLevelName);
		Assert.Contains("text TutorialBanner/1: " + StringTable.Get(17412), screen);

		// Swipe: three strokes on the screen.
		CloseMessage(game);
		for (int i = 0; i < 3; i++)
		{
			game.Run("touch 200 240");
			game.Frames(3);
		}
		// Medikit: the tip closed, the step's zombies wear the player down; then the medikit.
		game.Run("press TutorialGUIController 955");
		CloseMessage(game);
		game.Run("press LevelGUIManager MEDIKIT_SECONDARY");
		// Bomb, then the power-up tip and its continue drop the card the player taps.
		CloseMessage(game);
		game.Run("press LevelGUIManager EXPLOSION_SECONDARY");
		game.Frames(90);
		game.Run("press TutorialGUIController 955");
		game.Run("press TutorialGUIManager 19710");
		CloseMessage(game);
		game.Run("press LevelGUIManager USE_CARD_4_1");
		// The last step's dialog ends the tutorial.
		CloseMessage(game);
		game.Frames(120);

		Assert.Equal(new[] { "Tutorial", "TUTORIAL_SWIPE_STATE", "TUTORIAL_MEDIKIT_STATE", "TUTORIAL_EXPLOSION_STATE",
			"TUTORIAL_POWER_UP_STATE", "START_GAMEPLAY", "TUTORIAL_AMMO_RESTORE_STATE", "Tutorial" }, Steps(screen));
		// Each step left ends its timer, those with an OnUpdate of their own too.
		Assert.Contains("analytics end Tutorial", screen);
		Assert.Contains("analytics end TUTORIAL_MEDIKIT_STATE", screen);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Contains("saved " + StringTable.Get(17423), screen);

		// A restart reads the save: Play goes past the tutorial to the core game scene.
		new Program(dataPath).Boot();
		Assert.True(SaveManager.Instance.Player.IntroPlayed);
		Assert.True(SaveManager.Instance.Player.TutorialSeen);
		game.Run("press MainMenuSceneLogic 16639");
		game.Frames(100);
		Assert.Equal(StringTable.Get(17179), Application.loadedLevelName);
	}

	// A step waits for what it asks: the medikit step does not end while the medikit is unused, and
	// the power-up step takes only its continue message.
	[Fact]
	public void AStepWaitsForItsOwnAction()
	{
		Program game = Tutorial();
		Lm.ChangeGameState(Constants.GameStateType.TUTORIAL_MEDIKIT_STATE);
		game.Run("press TutorialGUIController 955");
		CloseMessage(game);
		game.Frames(10);
		Assert.Equal(Constants.GameStateType.TUTORIAL_MEDIKIT_STATE, Lm.GetGameState());

		Lm.ChangeGameState(Constants.GameStateType.TUTORIAL_POWER_UP_STATE);
		game.Run("press TutorialGUIController 955");
		game.Run("press TutorialGUIManager " + StringTable.Get(19737));
		game.Frames(5);
		Assert.Equal(Constants.GameStateType.TUTORIAL_POWER_UP_STATE, Lm.GetGameState());
		game.Run("press TutorialGUIManager " + StringTable.Get(19710));
		game.Frames(5);
		Assert.Equal(Constants.GameStateType.START_GAMEPLAY, Lm.GetGameState());
	}

	// The gate step, first entered, hands the player its weapon and, after its wait, shows its message.
	[Fact]
	public void TheGateStepFirstEnteredGivesItsWeaponAndShowsItsMessage()
	{
		Program game = Tutorial();
		PlayerController.Instance.InventoryCounts[3] = 0;
		Lm.ChangeGameState(Constants.GameStateType.TUTORIAL_BREAK_GATE_STATE);
		Assert.Equal(1, PlayerController.Instance.InventoryCounts[3]);
		game.Frames(40);
		Assert.True(PageNavigator.Instance.HasCurrentPage);
	}
}
