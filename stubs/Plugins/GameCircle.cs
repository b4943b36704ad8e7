// Stand-in for Amazon GameCircle's Unity plug-in (AGSClient, AGSProfilesClient, AGSLeaderboardsClient, AGSAchievementsClient), written for this project: no account, no network.
using System;
using System.Collections.Generic;

public class AGSProfile
{
}

public class AGSLeaderboard
{
}

public class AGSAchievement
{
}

public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	// No Amazon account on this phone: the service never becomes ready.
	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		// The handler runs synchronously inside Init, so a handler subscribed after the call never
		// hears it; the real plug-in raises its ready events later, from the native side.
		ServiceNotReadyEvent?.Invoke("no GameCircle account");
	}
}

public static class AGSProfilesClient
{
	public static event Action<AGSProfile> PlayerAliasReceivedEvent;
	public static event Action<string> PlayerAliasFailedEvent;

	public static void Initialize()
	{
	}

	public static void RequestLocalPlayerProfile()
	{
		PlayerAliasFailedEvent?.Invoke("not signed in");
	}
}

public static class AGSLeaderboardsClient
{
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;
	public static event Action<List<AGSLeaderboard>> RequestLeaderboardsSucceededEvent;
	public static event Action<string> RequestLeaderboardsFailedEvent;

	public static void Initialize()
	{
	}

	public static void ShowLeaderboardsOverlay()
	{
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		SubmitScoreFailedEvent?.Invoke(leaderboardId, "not signed in");
	}
}

public static class AGSAchievementsClient
{
	public static event Action<string> UpdateAchievementSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string> RequestAchievementsFailedEvent;

	public static void Initialize()
	{
	}

	public static void ShowAchievementsOverlay()
	{
	}

	public static void UpdateAchievementProgress(string achievementId, float progress)
	{
		UpdateAchievementFailedEvent?.Invoke(achievementId, "not signed in");
	}
}
