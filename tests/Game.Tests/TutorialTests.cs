using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// Issue 14: the tutorial level "_TutorialLevel": banner, steps, and its end marking the save.
public class TutorialTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "tutorial-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	// No code here loads the tutorial level by name; the game's scene loader takes it there.
	Program Tutorial()
	{
		Engine.Output = screen.Add;
		Program game = new Program(dataPath);
		game.Boot();
		Preferences.Instance.LoadScene("_TutorialLevel", true);
		game.Frames(130);
		return game;
	}

	static LevelManager Lm { get { return LevelManager.Instance; } }

	[Fact]
	public void TheBannerLeadsToTheFirstStepAndTheLastStepsMessageEndsTheTutorialInTheSave()
	{
		Program game = Tutorial();
		Assert.Contains("text TutorialBanner/1: " + StringTable.Get(17412), screen);
		Assert.Equal(Constants.GameStateType.TUTORIAL_SWIPE_STATE, Lm.GetGameState());
		game.Frames(40);
		// The step's wait is over: its message is up.
		Assert.Contains(screen, line => line.StartsWith("text Tutorial_Message/Text: "));
		Assert.True(GameObject.Find("Tutorial_Message").activeInHierarchy);

		// The refill step's exit (a picked-up ammo drop) leads to the last step, which opens the
		// dialog; closing it ends the tutorial.
		Lm.ChangeGameState(Constants.GameStateType.TUTORIAL_AMMO_RESTORE_STATE);
		game.Frames(5);
		game.Run("press TutorialMessage o");
		game.Frames(120);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Contains("saved " + StringTable.Get(17423), screen);

		// A restart reads the save: Play goes past the tutorial to the core game scene.
		new Program(dataPath).Boot();
		Assert.True(SaveManager.Instance.Pages.IntroPlayed);
		Assert.True(SaveManager.Instance.Pages.TutorialSeen);
		game.Run("press MainMenuSceneLogic 16639");
		game.Frames(100);
		Assert.Equal(StringTable.Get(17179), Application.loadedLevelName);
	}

	// Each step reports the state it is registered under (its number comes from the table), and
	// the steps' own exits chain in order: swipe, shoot, medikit, explosion, power-up, refill,
	// restore.
	[Fact]
	public void EveryStepIsRegisteredUnderItsOwnStateAndTheExitsFollowTheOrder()
	{
		Tutorial();
		for (int state = (int)Constants.GameStateType.TUTORIAL_SWIPE_STATE; state <= (int)Constants.GameStateType.TUTORIAL_AMMO_RESTORE_STATE; state++)
		{
			Lm.ChangeGameState((Constants.GameStateType)state);
			Assert.Equal((Constants.GameStateType)state, Lm.GetStageData().GetGameState());
		}

		int[] exits = { 74598, 63707, 64167, 63455, 63279, 63383, 63683 };
		Assert.Equal(new[] { 12, 15, 16, 17, 18, 14, 19 }, exits.Select(ValueTable.GetInt).ToArray());
	}
}
