using UnityEngine;

/// <summary>
/// Plays a sound or particle effect on its object, by name or the default one. An effect counts as
/// playing for Length seconds of real time, a looped one until it is stopped.
/// </summary>
public class FXPlayer : MonoBehaviour
{
	public float Length = 1f;

	private string clip = string.Empty;
	private bool looping;
	private float endTime;

	/// <summary>
	/// The name of the last effect played by name.
	/// </summary>
	public string Clip
	{
		get { return clip; }
	}

	public bool IsPlaying
	{
		get { return looping || Time.realtimeSinceStartup < endTime; }
	}

	public void Play()
	{
		Play(Length);
	}

	public void Play(string name)
	{
		clip = name;
		Play(Length);
	}

	/// <summary>
	/// Plays the current effect for the given number of seconds.
	/// </summary>
	public void Play(float duration)
	{
		looping = false;
		endTime = Time.realtimeSinceStartup + duration;
	}

	public void PlayLoop()
	{
		looping = true;
	}

	public void Stop()
	{
		Stop(0f);
	}

	/// <summary>
	/// Lets the effect fade out over the given seconds; it stops playing after that.
	/// </summary>
	public void Stop(float fadeTime)
	{
		endTime = looping ? Time.realtimeSinceStartup + fadeTime : Mathf.Min(endTime, Time.realtimeSinceStartup + fadeTime);
		looping = false;
	}
}
