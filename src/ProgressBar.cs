/*
 * Shows a fraction as the object's x scale. The first Value set records the current x scale as the
 * full width, and AnimateTo cancels any running animation and then moves Value linearly to a
 * target.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1 by scaling its object along x.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	private float value;
	private float fullWidth = -1f;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp01(value);
			if (fullWidth < 0f)
				fullWidth = transform.localScale.x;
			Vector3 scale = transform.localScale;
			scale.x = fullWidth * this.value;
			transform.localScale = scale;
		}
	}

	public void AnimateTo(float target, float duration)
	{
		StopAllCoroutines();
		StartCoroutine(Animate(Value, target, duration));
	}

	private IEnumerator Animate(float from, float to, float duration)
	{
		float elapsed = 0f;
		// A duration of zero or less skips the loop and sets the target at once.
		while (elapsed < duration)
		{
			yield return null;
			elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
			Value = from + (to - from) * (elapsed / duration);
		}
		Value = to;
	}
}
