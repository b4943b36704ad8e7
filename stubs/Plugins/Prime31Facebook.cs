// Stand-in for Prime31's Facebook Android plug-in (FacebookAndroid, FacebookManager), written for this project: no account, no network.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action reauthorizationSucceededEvent;

		internal static void LoginFailed(string message)
		{
			loginFailedEvent?.Invoke(new P31Error(message));
		}

		internal static void DialogFailed(string message)
		{
			dialogFailedEvent?.Invoke(new P31Error(message));
		}
	}

	public static class FacebookAndroid
	{
		public static void init(bool printDebugOutput)
		{
		}

		// No account on this phone: the login fails at once.
		public static void login()
		{
			FacebookManager.LoginFailed("no Facebook account");
		}

		public static void logout()
		{
		}

		public static bool isSessionValid()
		{
			return false;
		}

		public static string getAccessToken()
		{
			return string.Empty;
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			// Every dialog type fails at once with a P31Error; the real plug-in shows Facebook's
			// dialog and reports its outcome later.
			FacebookManager.DialogFailed("no Facebook session");
		}
	}
}
