using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Gameplay
{
	/// <summary>
	/// Holds the shared notifier: the queues of pending and completed events kept in the save,
	/// the sounds asked for, the online services and the level reloads of the game-over page.
	/// </summary>
	public static class AudioPlayer
	{
		public static AudioNotifier Notifier = new AudioNotifier();
	}

	public sealed class AudioNotifier
	{
		public readonly Queue<string> PendingEvents = new Queue<string>();
		public readonly Queue<string> CompletedEvents = new Queue<string>();

		/// <summary>
		/// There is no audio device here; the name of the sound last started is kept.
		/// </summary>
		public string PlayingSound = string.Empty;

		public void Play(string sound)
		{
			PlayingSound = sound;
		}

		public void Stop(string sound)
		{
			if (PlayingSound == sound)
				PlayingSound = string.Empty;
		}

		/// <summary>
		/// The leaderboard and achievement service of the phone's store.
		/// </summary>
		public readonly ISocialPlatform Platform = new EMSocialAndroid();

		private EMSocialFacebook facebook;
		private EMSocialTwitter twitter;

		public AudioNotifier()
		{
			// The platform's answers arrive through the plug-in's events.
			((EMSocialAndroid)Platform).RegisterEvents();
		}

		/// <summary>
		/// The plug-ins' events stop reaching this notifier.
		/// </summary>
		public void Close()
		{
			((EMSocialAndroid)Platform).UnregisterEvents();
			if (facebook != null)
				facebook.UnregisterEvents();
			if (twitter != null)
				twitter.UnregisterEvents();
		}

		/// <summary>
		/// The highest stage reported from a game over.
		/// </summary>
		public int ReportedStage;

		public void OpenPrimary()
		{
			Platform.ShowLeaderboardUI();
		}

		public void OpenSecondary()
		{
			Platform.ShowAchievementsUI();
		}

		/// <summary>
		/// The stage goes to the platform's leaderboard; the only leaderboard id the code names is
		/// the one ShowLeaderboardUI opens. It passed the best the game-over page compares with
		/// (PlayerController.RandomSeed), so it becomes the best and is kept in the save.
		/// </summary>
		public void NotifyStage(int stage)
		{
			ReportedStage = stage;
			Platform.ReportScore(stage, ObjectNames.LeaderboardId, null);
			PlayerController.Instance.RandomSeed = (uint)stage;
			SaveManager.Instance.Player.LoadFromWorld();
			SaveManager.Instance.SavePrimary();
		}

		/// <summary>
		/// The shop's share offers: the Facebook one (named by its reward message) posts the feed
		/// dialog, the Twitter one tweets its localized text. Each service is set up on first use.
		/// </summary>
		public void Share(string offer)
		{
			if (offer == StringTable.Get(17477))
			{
				if (facebook == null)
				{
					facebook = new EMSocialFacebook();
					facebook.RegisterEvents();
				}
				facebook.Post();
			}
			else
			{
				if (twitter == null)
				{
					twitter = new EMSocialTwitter();
					twitter.RegisterEvents();
				}
				twitter.Update(Localizer2.Instance.GetLocalizedString(offer));
			}
		}

		/// <summary>
		/// Retry: the game-over page was loaded from the level, so the previous scene is that level.
		/// As the menu's Continue, the level backup written as the lost round began is loaded, so the
		/// level starts at that round again.
		/// </summary>
		public void LoadLevel()
		{
			SaveManager.Instance.LoadBackup();
			PlayerController.Instance.LoadSave();
			Preferences.Instance.LoadScene(Preferences.Instance.PreviousScene, true);
		}

		/// <summary>
		/// The intro level leads to the main level, which is the last.
		/// </summary>
		public void LoadNextLevel()
		{
			Preferences.Instance.LoadScene(StringTable.Get(17179), true);
		}
	}
}
