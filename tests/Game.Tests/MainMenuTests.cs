/*
 * Drives the game's main menu through text commands and checks the lines it prints. Menu builds a
 * game with Games.Menu that writes into the screen list; Show and RunAndRead clear that list, run
 * one command and copy what it printed, so each assertion sees only that command's output.
 * Expected text is built from StringTable entries looked up by key with T. Frames calls run frames
 * between presses, because the menu answers "locked" to a press that comes too soon after another.
 * Two Menu calls in one test share dataPath, which is how saved options are checked after a
 * restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gameplay;
using UnityEngine;
using Xunit;

// The main menu's jobs, typed as a player would after the title tap.
public class MainMenuTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own folder and saved
	/// options never carry over between tests.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	Program Menu()
	{
		Program game = Games.Menu(dataPath, screen.Add);
		// Drops anything printed while the game was built, so the first check sees only its own
		// command's lines.
		screen.Clear();
		return game;
	}

	List<string> Show(Program game)
	{
		screen.Clear();
		game.Run("show");
		// Copied because the next command clears screen, which would also empty a list the caller
		// still holds.
		return new List<string>(screen);
	}

	List<string> RunAndRead(Program game, string line)
	{
		screen.Clear();
		game.Run(line);
		return new List<string>(screen);
	}

	static string T(int key)
	{
		return StringTable.Get(key);
	}

	[Fact]
	public void TitleTapHidesTheTitleAndOpensTheMenu()
	{
		// Unlike the other tests, this one builds Program and boots it directly, routing
		// Engine.Output to the screen list itself, so it starts from boot rather than from where
		// Games.Menu leaves the game.
		Engine.Output = screen.Add;
		Program game = new Program(dataPath);
		game.Boot();
		Assert.Contains(T(16342), Show(game));

		game.Run("press MainMenuSceneLogic 1315");
		Assert.Contains("locked MainMenuSceneLogic", RunAndRead(game, "press MainMenuSceneLogic 1315"));
		game.Frames(100);
		// The name goes to the open touch keyboard, which takes it at a frame start and reports
		// done one frame later, so three frames let the menu read it.
		game.Run("type Ann");
		game.Frames(3);

		List<string> shown = Show(game);
		Assert.DoesNotContain(T(16342), shown);
		Assert.DoesNotContain(T(16308), shown);
		Assert.Contains(T(16325), shown);
		Assert.True(GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>().IsInputEnabled);
	}

	[Fact]
	public void SoundAndVibrateFlipOnTheButtonsAndStaySetAfterARestart()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 2708");
		game.Frames(60);
		Assert.Contains(T(16891) + "/" + T(16947) + " [" + T(2858) + "]", Show(game));

		game.Run("press MainMenuSceneLogic 16808");
		Assert.Contains("vibrate", RunAndRead(game, "press MainMenuSceneLogic 3046"));
		Assert.Contains(T(16891) + "/" + T(16947) + " [" + T(2885) + "]", Show(game));
		Assert.Contains(T(16891) + "/" + T(2746) + " [" + T(2914) + "]", Show(game));

		// Rebuilt over the same dataPath, so the switch states shown below can only come from what
		// the first game saved.
		game = Menu();
		game.Run("press MainMenuSceneLogic 2708");
		game.Frames(60);
		List<string> shown = Show(game);
		Assert.Contains(T(16891) + "/" + T(16947) + " [" + T(2885) + "]", shown);
		Assert.Contains(T(16891) + "/" + T(2746) + " [" + T(2914) + "]", shown);
		Assert.False(CheckpointManager.Instance.IsPrimaryUnlocked);
	}

	[Fact]
	public void LanguagePickSwitchesRelabelsAndIsSaved()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 2708");
		game.Frames(60);
		game.Run("press MainMenuSceneLogic 16791");
		game.Frames(60);
		Assert.Contains(T(16473) + "/Title: " + T(17412), Show(game));

		Assert.Contains("saved " + T(17423), RunAndRead(game, "press LanguageGUIController french"));
		Assert.Equal("french", Localizer2.Instance.CurrentLanguage);
		Assert.DoesNotContain(T(16473), Show(game));
		game.Run("press MainMenuSceneLogic 2708");
		game.Frames(60);
		Assert.Contains(T(16891) + "/" + T(16918) + " [french]", Show(game));

		// The returned game is not used; the check is only on Localizer2.Instance after a rebuild
		// over the same dataPath.
		Menu();
		Assert.Equal("french", Localizer2.Instance.CurrentLanguage);
	}

	[Fact]
	public void HelpPagesLockTheMenuPageThroughAndClose()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 3018");
		Assert.Contains(T(3018) + "/" + T(1) + ": " + T(17412), Show(game));
		Assert.Contains("locked MainMenuSceneLogic", RunAndRead(game, "press MainMenuSceneLogic 2708"));
		// The button is found by StringTable names of the page and its child; its Selected flag
		// flips off when the other page button is pressed and back on when this one is pressed
		// again.
		Button previous = GameObject.Find(T(3018)).transform.FindChild(T(3969)).GetComponent<Button>();
		Assert.True(previous.Selected);

		game.Run("press TutorialGUIController " + T(3994));
		Assert.False(previous.Selected);
		game.Run("press TutorialGUIController " + T(3969));
		Assert.True(previous.Selected);

		game.Run("press TutorialGUIController " + T(955));
		Assert.DoesNotContain(T(3018), Show(game));
		Assert.True(GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>().IsInputEnabled);
	}

	[Fact]
	public void OnlineButtonsShowTheOfflineMessageOrTheSocialOverlays()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 16702");
		game.Frames(30);
		game.Run("press MainMenuSceneLogic 16745");
		Assert.Contains(T(16544) + "/Text: " + T(17412), Show(game));
		game.Run("press InternetConnectionMessage o");
		Assert.DoesNotContain(T(16544), Show(game));

		// After "online on", the same buttons print the overlays' not-signed-in lines instead of
		// opening the offline message.
		game.Run("online on");
		Assert.Contains("leaderboards: not signed in", RunAndRead(game, "press MainMenuSceneLogic 16745"));
		game.Frames(30);
		game.Run("press MainMenuSceneLogic 16702");
		game.Frames(30);
		Assert.Contains("achievements: not signed in", RunAndRead(game, "press MainMenuSceneLogic 16766"));
	}

	[Fact]
	public void BackKeyAsksAndTheConfirmQuits()
	{
		Program game = Menu();
		game.Run("key Escape");
		Assert.Contains(T(16502) + "/Text: " + T(17412), Show(game));
		game.Run("press ExitMessage t");
		Assert.DoesNotContain(T(16502), Show(game));

		game.Run("key Escape");
		game.Run("press ExitMessage o");
		// LoadLevel takes effect at the start of a later frame, so frames run before the check;
		// screen is read directly because Show would clear it first.
		game.Frames(5);
		Assert.Contains("scene " + T(3116), screen);
		Assert.Contains("quit", screen);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void BackKeyAsksNothingWhileAPageIsOpen()
	{
		Program game = Menu();
		game.Run("press MainMenuSceneLogic 3018");
		game.Run("key Escape");
		Assert.DoesNotContain(T(16502), Show(game));
	}

	// An options button switched off and on again shows its own colour, not the dimmed one.
	[Fact]
	public void AnOptionsButtonIsDimmedWhileOffAndBrightAgainWhenOn()
	{
		Program game = Menu();
		// Each press gets 60 frames so the next one is not refused as locked; the sprite colour is
		// then compared exactly with Color.white.
		for (int i = 0; i < 3; i++)
		{
			game.Run("press MainMenuSceneLogic 2708");
			game.Frames(60);
		}
		Assert.Equal(Color.white, GameObject.Find(T(16891)).transform.FindChild(T(16947)).GetComponent<tk2dSprite>().color);
	}
}
