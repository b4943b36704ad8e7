// Stand-in for Prime31's Flurry Android analytics plug-in, written for this project: there is no
// network, so each event is only printed as the plug-in would record it.
using System.Collections.Generic;
using UnityEngine;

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
		logEvent(eventName, null, false);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		logEvent(eventName, null, isTimed);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		logEvent(eventName, parameters, false);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		string line = "analytics " + eventName;
		if (parameters != null)
			foreach (KeyValuePair<string, string> parameter in parameters)
				line += " " + parameter.Key + "=" + parameter.Value;
		Engine.Print(isTimed ? line + " (timed)" : line);
	}

	public static void endTimedEvent(string eventName)
	{
		Engine.Print("analytics end " + eventName);
	}
}
