// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, GPGManager), written for this project: no account, no network.
using System;
using System.Collections.Generic;

public enum GPGLeaderboardTimeScope
{
	AllTime
}

public enum GPGToastPlacement
{
	TOP
}

public class GPGScore
{
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> incrementAchievementFailedEvent;
	public static event Action<string, bool> incrementAchievementSucceededEvent;
	public static event Action<string, string> revealAchievementFailedEvent;
	public static event Action<string> revealAchievementSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;

	internal static void AuthenticationFailed(string error)
	{
		authenticationFailedEvent?.Invoke(error);
	}

	internal static void UnlockAchievementFailed(string id, string error)
	{
		unlockAchievementFailedEvent?.Invoke(id, error);
	}

	internal static void RevealAchievementFailed(string id, string error)
	{
		revealAchievementFailedEvent?.Invoke(id, error);
	}

	internal static void SubmitScoreFailed(string id, string error)
	{
		submitScoreFailedEvent?.Invoke(id, error);
	}

	internal static void LoadScoresFailed(string id, string error)
	{
		loadScoresFailedEvent?.Invoke(id, error);
	}
}

public static class PlayGameServices
{
	public static void setToastSettings(GPGToastPlacement placement)
	{
	}

	public static void init(string clientId, bool requestAppStateScope)
	{
	}

	// No Google account on this phone: sign-in fails at once.
	public static void authenticate()
	{
		GPGManager.AuthenticationFailed("no Google account");
	}

	// The overlay tells the player they are not signed in.
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		// Opens nothing and only passes a message to UnityEngine.Engine.Print, whereas Prime31's
		// plug-in opens Google Play's leaderboard screen.
		UnityEngine.Engine.Print("leaderboards: not signed in");
	}

	public static void showAchievements()
	{
		UnityEngine.Engine.Print("achievements: not signed in");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		// Failures are raised synchronously inside each call here, while the real plug-in reports
		// results later through GPGManager's events.
		GPGManager.SubmitScoreFailed(leaderboardId, "not signed in");
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
	{
		GPGManager.LoadScoresFailed(leaderboardId, "not signed in");
	}

	public static void unlockAchievement(string achievementId)
	{
		GPGManager.UnlockAchievementFailed(achievementId, "not signed in");
	}

	public static void revealAchievement(string achievementId)
	{
		GPGManager.RevealAchievementFailed(achievementId, "not signed in");
	}
}
