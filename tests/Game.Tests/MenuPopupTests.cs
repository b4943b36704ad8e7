/*
 * Drives the main menu's start sequence through the scripted Program host and moves the save's
 * dates back between boots to stand for coming back on later days. Each test instance owns a fresh
 * temporary data folder and a screen list that collects every line the host prints. Menu boots the
 * menu against both. Show empties the list and asks the host for a "show" listing, so it returns
 * only what is visible at that moment. Every boot in one test reads the same folder: the first
 * Menu call writes the save, LastPlayed edits it, and later boots read the edited copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Gameplay;
using UnityEngine;
using Xunit;

// The pop-ups of the main menu's start sequence.
public class MenuPopupTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own GUID-named folder and
	/// no test sees another's save.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "popup-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	Program Menu()
	{
		// Passing screen.Add sends every host line into the shared list, so asserts can scan it
		// directly or through Show.
		Program game = Games.Menu(dataPath, screen.Add);
		return game;
	}

	List<string> Show(Program game)
	{
		// Clearing first leaves in the copy only the lines that this one "show" command printed.
		screen.Clear();
		game.Run("show");
		return new List<string>(screen);
	}

	// The save's two dates (session start, last save) moved back by some days.
	void LastPlayed(int daysAgo)
	{
		// Needs an earlier boot that wrote this file under dataPath; otherwise the read throws.
		string save = Path.Combine(dataPath, StringTable.Get(17423));
		string day = DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");
		// The pattern matches each opening SessionStart or LastSaved tag followed by ten digits or
		// dashes and puts the same new date in both. For example, daysAgo 3 writes today minus
		// three days in yyyy-MM-dd form.
		string xml = Regex.Replace(File.ReadAllText(save), "<(SessionStart|LastSaved)>[0-9-]{10}", "<$1>" + day);
		File.WriteAllText(save, xml);
	}

	[Fact]
	public void WelcomeBackOnTheNextDayAddsTheRewardAndSavesIt()
	{
		// The first boot only creates the save, so the second boot, one day later, is the return
		// visit.
		Menu();
		LastPlayed(1);
		Program game = Menu();
		Assert.Contains(StringTable.Get(4669), Show(game));
		Assert.Equal(1, PlayerController.Instance.LoginStreak);
		int coins = PlayerController.Instance.InventoryCounts[0];

		// Collecting through StringTable.Get(3116) must add one to InventoryCounts[0] and write
		// the save at once, which the "saved" line shows.
		game.Run("press WelcomeBackGUIController " + StringTable.Get(3116));
		Assert.Contains("saved " + StringTable.Get(17423), screen);
		Assert.DoesNotContain(StringTable.Get(4669), Show(game));
		Assert.Equal(coins + 1, PlayerController.Instance.InventoryCounts[0]);

		// A third boot on the same day keeps the extra coin and does not offer the reward again,
		// so the collection was stored.
		game = Menu();
		Assert.Equal(coins + 1, PlayerController.Instance.InventoryCounts[0]);
		Assert.DoesNotContain(StringTable.Get(4669), Show(game));
	}

	[Fact]
	public void AMissedDayRestartsTheStreak()
	{
		// Two one-day shifts, each followed by collecting, raise the streak to 2. After that, a
		// three-day gap resets it to 1 as soon as the menu boots.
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
		// The second boot runs on the same day with the dates untouched.
		Program game = Menu();
		List<string> shown = Show(game);
		Assert.DoesNotContain(StringTable.Get(4669), shown);
		Assert.DoesNotContain(StringTable.Get(16523), shown);
		// Menu input is only enabled once no start pop-up is holding it.
		Assert.True(GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>().IsInputEnabled);
	}

	[Fact]
	public void ANewPlayerIsAskedForANameThatRefusesAnEmptyOneAndIsSaved()
	{
		// A new folder has no save yet, so pressing "1315" at boot must open the name keyboard.
		Program game = TitleTapped();
		Assert.True(TouchScreenKeyboard.visible);

		// An empty name keeps the keyboard open and leaves the default from
		// StringTable.GetString(5766). Three frames let the keyboard's answer be handled.
		game.Run("type ");
		game.Frames(3);
		Assert.True(TouchScreenKeyboard.visible);
		Assert.Equal(StringTable.GetString(5766), SaveManager.Instance.Player.PlayerName);

		game.Run("type Bob");
		game.Frames(3);
		Assert.False(PageNavigator.Instance.HasHistory);
		Assert.Contains("saved " + StringTable.Get(17423), screen);
		Assert.Contains("<PlayerName>Bob<", File.ReadAllText(Path.Combine(dataPath, StringTable.Get(17423))));
		// A later boot that finds the saved name does not ask again.
		TitleTapped();
		Assert.False(TouchScreenKeyboard.visible);
	}

	Program TitleTapped()
	{
		return Games.Pressed(dataPath, screen.Add, "1315");
	}

	[Fact]
	public void OnlineTheNewsShowsUntilItsLinkIsOpened()
	{
		Menu();
		// The third argument is true here, and with it the entry StringTable.Get(16523) is listed.
		Program game = Games.Menu(dataPath, screen.Add, true);
		Assert.Contains(StringTable.Get(16523), Show(game));
		// The link button lies over the picture.
		Transform news = GameObject.Find(StringTable.Get(16523)).transform;
		Assert.Equal(news.FindChild("Picture").localPosition, news.FindChild("o_holder").localPosition);
		// Pressing "o" prints a url line and hides the entry. After a reboot it stays hidden, so
		// the opening was stored.
		game.Run("press NewsMessage o");
		Assert.Contains("url https://example.com/news/1", screen);
		Assert.DoesNotContain(StringTable.Get(16523), Show(game));

		game = Games.Menu(dataPath, screen.Add, true);
		Assert.DoesNotContain(StringTable.Get(16523), Show(game));
	}
}
