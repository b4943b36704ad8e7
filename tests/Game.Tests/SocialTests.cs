/*
 * Runs the social features with no signed-in accounts: the share offers in the shop, the
 * platform's sign-in callback and the analytics lines of a played level. Boot resets the static
 * catalogue state and output before booting, as ShopTests does, but throws the output away.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gameplay;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// Sharing from the shop and the leaderboard platform, on a phone with no accounts.
public class SocialTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));

	Program Boot()
	{
		Data.Catalog.IsPlayingStory = false;
		Data.Catalog.FocusCategory = -1;
		Engine.Output = new List<string>().Add;
		Program game = new Program(dataPath);
		game.Boot();
		return game;
	}

	[Fact]
	public void ShareOffersFailToSignInShowTheTwitterFailureAndRewardNothing()
	{
		Program game = Boot();
		game.Run("online on");
		game.Run("press MainMenuSceneLogic 2651");
		game.Frames(5);
		ShopMessage popup = GameObject.Find(StringTable.Get(3556)).GetComponent<ShopMessage>();
		game.Run("press ShopMessage t");   // the online catalogue's error
		// Taken before the presses, so unchanged times show that no share reward was recorded.
		DateTime socialTime = SaveManager.Instance.Player.SocialTime;
		DateTime twitterTime = SaveManager.Instance.Player.TwitterTime;

		game.Run("press ShopGUIController " + StringTable.Get(17502));

		// The failure title is built from a prefix, the TWITTER_FAILURE value and a suffix. A page
		// must be open until "t" closes it.
		Assert.Equal(StringTable.Get(3597) + PurchaseMessageTypes.TWITTER_FAILURE + StringTable.Get(1), popup.TitleText);
		Assert.True(PageNavigator.Instance.HasCurrentPage);
		game.Run("press ShopMessage t");
		// The Facebook login fails too; its failure path only logs out and shows nothing.
		game.Run("press ShopGUIController " + StringTable.Get(17477));
		Assert.False(PageNavigator.Instance.HasCurrentPage);
		Assert.Equal(socialTime, SaveManager.Instance.Player.SocialTime);
		Assert.Equal(twitterTime, SaveManager.Instance.Player.TwitterTime);
		Assert.Equal(0, PlayerController.Instance.GetNamedCounter(StringTable.Get(17502)));
	}

	[Fact]
	public void ThePlatformAnswersNotSignedInThroughItsCallback()
	{
		Boot();
		ISocialPlatform platform = AudioPlayer.Notifier.Platform;
		bool? answer = null;

		// No frames run between this call and the asserts, so the callback has to fire before
		// Authenticate returns. Assert.False fails on null, which would mean it never fired.
		platform.Authenticate(platform.localUser, delegate(bool signedIn) { answer = signedIn; });

		Assert.False(answer);
		Assert.False(platform.localUser.authenticated);
	}

	[Fact]
	public void APlayedLevelPrintsItsLoadAndGameOverEvents()
	{
		List<string> screen = new List<string>();
		Program game = Games.Level(dataPath, screen.Add);
		// Runs up to 100 batches of 60 frames until the game-over scene, then 30 more frames for
		// the events. The game-over line must begin with the scene name and a
		// StringTable.Get(1304) key followed by "=".
		for (int i = 0; i < 100 && Application.loadedLevelName != LevelGUIManager.GameOverScene; i++)
			game.Frames(60);
		game.Frames(30);

		Assert.Contains("analytics " + StringTable.Get(17179), screen);
		Assert.Contains(screen, line => line.StartsWith("analytics " + LevelGUIManager.GameOverScene + " " + StringTable.Get(1304) + "="));
	}
}
