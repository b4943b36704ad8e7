using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Gameplay;
using UnityEngine;
using Xunit;

// Issue 4: the pop-ups of the main menu's start sequence.
public class MenuPopupTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "popup-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	Program Menu()
	{
		Program game = Games.Menu(dataPath, screen.Add);
		return game;
	}

	List<string> Show(Program game)
	{
		screen.Clear();
		game.Run("show");
		return new List<string>(screen);
	}

	// The save's two dates (session start, last save) moved back by some days.
	void LastPlayed(int daysAgo)
	{
		string save = Path.Combine(dataPath, StringTable.Get(17423));
		string day = DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");
		string xml = Regex.Replace(File.ReadAllText(save), "<(SessionStart|LastSaved)>[0-9-]{10}", "<$1>" + day);
		File.WriteAllText(save, xml);
	}

	[Fact]
	public void WelcomeBackOnTheNextDayAddsTheRewardAndSavesIt()
	{
		Menu();
		LastPlayed(1);
		Program game = Menu();
		Assert.Contains(StringTable.Get(4669), Show(game));
		Assert.Equal(1, PlayerController.Instance.LoginStreak);
		int coins = PlayerController.Instance.InventoryCounts[0];

		game.Run("press WelcomeBackGUIController " + StringTable.Get(3116));
		Assert.Contains("saved " + StringTable.Get(17423), screen);
		Assert.DoesNotContain(StringTable.Get(4669), Show(game));
		Assert.Equal(coins + 1, PlayerController.Instance.InventoryCounts[0]);

		game = Menu();
		Assert.Equal(coins + 1, PlayerController.Instance.InventoryCounts[0]);
		Assert.DoesNotContain(StringTable.Get(4669), Show(game));
	}

	[Fact]
	public void AMissedDayRestartsTheStreak()
	{
		Menu();
		LastPlayed(1);
		Menu().Run("press WelcomeBackGUIController " + StringTable.Get(3116));
		LastPlayed(1);
		Menu().Run("press WelcomeBackGUIController " + StringTable.Get(3116));
		Assert.Equal(2, PlayerController.Instance.LoginStreak);

		LastPlayed(3);
		Menu();
		Assert.Equal(1, PlayerController.Instance.LoginStreak);
	}

	[Fact]
	public void SameDayStartOpensNeitherRewardNorNews()
	{
		Menu();
		Program game = Menu();
		List<string> shown = Show(game);
		Assert.DoesNotContain(StringTable.Get(4669), shown);
		Assert.DoesNotContain(StringTable.Get(16523), shown);
		Assert.True(GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>().IsInputEnabled);
	}

	// Nothing in the game opens the name dialog; the test pushes it as a caller would.
	[Fact]
	public void NameDialogTakesATypedNameAndRefusesAnEmptyOne()
	{
		Program game = Menu();
		InsertNameGUIController dialog = GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>().InsertNameView;
		PageNavigator.Instance.Push(dialog);
		game.Frames(1);
		Assert.True(TouchScreenKeyboard.visible);

		game.Run("type ");
		game.Frames(3);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.True(TouchScreenKeyboard.visible);

		game.Run("type Bob");
		game.Frames(3);
		Assert.Contains("text " + StringTable.Get(16440) + "/NameDialog/NameInput: Bob", screen);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.False(PageNavigator.Instance.HasHistory);
	}
}
