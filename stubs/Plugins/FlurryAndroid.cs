// Stand-in for Prime31's Flurry Android analytics plug-in, written for this project: every call does nothing.
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static void setContinueSessionMillis(long milliseconds)
	{
	}

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds, bool enableErrorReporting)
	{
	}

	public static void logEvent(string eventName)
	{
	}

	public static void logEvent(string eventName, bool isTimed)
	{
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
	}

	public static void endTimedEvent(string eventName)
	{
	}
}
