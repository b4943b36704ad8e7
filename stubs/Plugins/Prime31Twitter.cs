// Stand-in for Prime31's Twitter Android plug-in (TwitterAndroid, TwitterManager), written for this project: no account, no network.
using System;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<bool> tweetSheetCompletedEvent;

		internal static void LoginFailed(string error)
		{
			loginFailedEvent?.Invoke(error);
		}

		internal static void RequestFailed(string error)
		{
			requestDidFailEvent?.Invoke(error);
		}
	}

	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret)
		{
		}

		// No account on this phone: the login fails at once.
		public static void showLoginDialog()
		{
			TwitterManager.LoginFailed("no Twitter account");
		}

		public static void logout()
		{
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void postStatusUpdate(string status)
		{
			TwitterManager.RequestFailed("not logged in");
		}
	}
}
