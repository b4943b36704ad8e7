using System.Collections;
using UnityEngine;

public static class CoroutineHelper
{
	/// <summary>
	/// Waits the given seconds of real time, so it also ends while the game is paused. With
	/// skipFirstFrame the first frame is always yielded, even for a zero wait.
	/// </summary>
	public static IEnumerator WaitForRealTime(float seconds, bool skipFirstFrame)
	{
		float end = Time.realtimeSinceStartup + seconds;
		if (skipFirstFrame)
			yield return null;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}
