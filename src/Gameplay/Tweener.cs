/*
 * Builds coroutine iterators that animate a GameObject's scale, position, color or alpha over
 * time, plus a plain wait, using either real time or game time. Each tween picks an easing
 * function from a per-type table by its EaseType index and captures the start value. Every frame
 * it then advances the elapsed time with advance, turns it into a fraction with percent, writes
 * the eased value and yields null until elapsed reaches duration. A final value is written once
 * the loop ends. The iterators do nothing until the caller runs them, typically through
 * StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	public static class Tweener
	{
		/// <summary>
		/// Each table holds seven easing functions in the same order and is indexed by
		/// (int)EaseType. An easeType outside 0..6 throws IndexOutOfRangeException when a tween
		/// first runs.
		/// </summary>
		private static Vector3Ease[] tlibVector;
		private static ColorEase[] tlibColor;
		private static FloatEase[] tlibAlpha;

		/// <summary>
		/// Runs before any Tweener member is used, so the tables are filled before a tween indexes
		/// them. Each method-group name resolves to the overload matching the array's delegate
		/// type, so one list of names builds all three tables.
		/// </summary>
		static Tweener()
		{
			tlibVector = new Vector3Ease[]
			{
				tlerpLin,
				tlerpPow,
				tlerpPowClamped,
				tlerpPowShifted,
				tlerpStep,
				tlerpPingPong,
				tlerpPowScaled
			};

			tlibColor = new ColorEase[]
			{
				tlerpLin,
				tlerpPow,
				tlerpPowClamped,
				tlerpPowShifted,
				tlerpStep,
				tlerpPingPong,
				tlerpPowScaled
			};
			
			tlibAlpha = new FloatEase[]
			{
				tlerpLin,
				tlerpPow,
				tlerpPowClamped,
				tlerpPowShifted,
				tlerpStep,
				tlerpPingPong,
				tlerpPowScaled
			};
		}

	    /*! scales the gameObject, through its sprite scale when it has a tk2dSprite, otherwise through its local scale. Returns the coroutine IEnumerator.
	    \param duration time to wait for the operation to end, in seconds.
	    \return the tween IEnumerator.
	    */
	    public static IEnumerator ScaleTo(GameObject target, Vector3 endScale, float duration, EaseType easeType,
	        float power, bool useRealTime)
	    {
			// Prefers the tk2dSprite's own scale and falls back to the transform's local scale, so
			// unlike ColorTo there is no early exit for a plain GameObject.
			tk2dSprite sprite = target.GetComponent<tk2dSprite>();
			// An iterator body starts on the first MoveNext, so the start time is taken when the
			// coroutine first runs, not when ScaleTo is called.
			float startTime = Time.realtimeSinceStartup;
			// In real-time mode this starting value is overwritten by the first advance call,
			// which measures from startTime instead.
			float elapsed = ValueTable.GetFloat(74838);
			Vector3Ease ease = tlibVector[(int) easeType];
			Vector3 startScale = sprite == null ? target.transform.localScale : sprite.scale;

			// The do-while writes at least one eased value and waits at least one frame, even when
			// duration is zero.
			do
			{
				// Real time passes the fixed start time and game time passes the running total.
				// With duration 2 and 2.3 s since start, advance returns 2 and the loop ends after
				// this frame.
				elapsed = advance(useRealTime ? startTime : elapsed, duration, useRealTime);

				if (sprite == null)
					target.transform.localScale = ease(startScale, endScale, percent(elapsed, duration), power);
				else
					sprite.scale = ease(startScale, endScale, percent(elapsed, duration), power);

				yield return null;
			}
			while (elapsed < duration);

			if (sprite == null)
			{
				// The final write does not re-run the ease; it compares the easeType index with a
				// table value to choose between endScale and startScale.
				target.transform.localScale = (int) easeType < ValueTable.GetInt(74846) ? endScale : startScale;
			}
			else
			{
				sprite.scale = (int) easeType < ValueTable.GetInt(74850) ? endScale : startScale;
			}
	    }

	    /*! moves the gameObject by changing its position or local position. Returns the coroutine IEnumerator.
	    \param duration time to wait for the operation to end, in seconds.
	    \return the tween IEnumerator.
	    */
	    public static IEnumerator MoveTo(GameObject target, bool local, Vector3 endPosition, float duration,
	        EaseType easeType, float power, bool useRealTime)
	    {
			float startTime = Time.realtimeSinceStartup;
			float elapsed = ValueTable.GetFloat(74874);
			Vector3Ease ease = tlibVector[(int) easeType];

			// The local flag selects local or world space, and the start value, every frame's
			// write and the final write all use that same space.
			Vector3 startPosition = Vector3.zero;
			if (local) startPosition = target.transform.localPosition;
			else startPosition = target.transform.position;
			
			do
			{
				elapsed = advance(useRealTime ? startTime : elapsed, duration, useRealTime);

				if (local)
					target.transform.localPosition = ease(startPosition, endPosition, percent(elapsed, duration), power);
				else
					target.transform.position = ease(startPosition, endPosition, percent(elapsed, duration), power);
				yield return null;
			}
			while (elapsed < duration);

			if (local)
			{
				target.transform.localPosition = (int) easeType < ValueTable.GetInt(74882) ? endPosition : startPosition;
			}
			else
			{
				target.transform.position = (int) easeType < ValueTable.GetInt(74886) ? endPosition : startPosition;
			}
	    }

	    /*! changes the color of a sprite or a tk2dTextMesh over some time. Returns the coroutine IEnumerator.
	    \param duration time to wait for the operation to end, in seconds.
	    \return the tween IEnumerator.
	    \sa FadeTo
	    */
	    public static IEnumerator ColorTo(GameObject target, Color endColor, float duration, EaseType easeType, float power,
	        bool useRealTime)
	    {
			// Tries a tk2dBaseSprite first and looks for a tk2dTextMesh only when there is none.
			// With neither, the coroutine ends at once without changing anything or waiting a
			// frame.
			tk2dBaseSprite sprite = target.GetComponent<tk2dBaseSprite>();
			tk2dTextMesh textMesh = null;
			if (sprite == null)
				textMesh = target.GetComponent<tk2dTextMesh>();
			if (sprite == null && textMesh == null)
				yield break;

			float startTime = Time.realtimeSinceStartup;
			float elapsed = ValueTable.GetFloat(74910);
			ColorEase ease = tlibColor[(int) easeType];
			// Colors are interpolated component-wise, so alpha is tweened along with RGB.
			Color startColor = sprite == null ? textMesh.color : sprite.color;

			do
			{
				elapsed = advance(useRealTime ? startTime : elapsed, duration, useRealTime);

				if (sprite != null)
				{
					sprite.color = ease(startColor, endColor, percent(elapsed, duration), power);
				}
				else
				{
					textMesh.color = ease(startColor, endColor, percent(elapsed, duration), power);
					// Commit follows every color write to the text mesh, including the final one
					// below.
					textMesh.Commit();
				}

				yield return null;
			}
			while (elapsed < duration);

			if (sprite != null)
			{
				// As in ScaleTo, the easeType index compared with a table value decides whether
				// the tween ends on endColor or startColor.
				sprite.color = (int) easeType < ValueTable.GetInt(74918) ? endColor : startColor;
			}
			else
			{
				textMesh.color = (int) easeType < ValueTable.GetInt(74922) ? endColor : startColor;
				textMesh.Commit();
			}
	    }

	    /*! changes the opacity of a sprite or a tk2dTextMesh over some time. Returns the coroutine IEnumerator.
	    \param duration time to wait for the operation to end, in seconds.
	    \return the tween IEnumerator.
	    \sa ColorTo
	    */
	    public static IEnumerator FadeTo(GameObject target, float endAlpha, float duration, EaseType easeType,
	        float power, bool useRealTime)
	    {
			tk2dBaseSprite sprite = target.GetComponent<tk2dBaseSprite>();
			tk2dTextMesh textMesh = null;
			if (sprite == null)
				textMesh = target.GetComponent<tk2dTextMesh>();
			if (sprite == null && textMesh == null)
				yield break;

			float startTime = Time.realtimeSinceStartup;
			float elapsed = ValueTable.GetFloat(74946);
			FloatEase ease = tlibAlpha[(int) easeType];
			// Only alpha is eased; startAlpha is captured once and RGB is never interpolated.
			float startAlpha = sprite != null ? sprite.color.a : textMesh.color.a;

			Color colorBuffer = Color.white;

			do
			{
				elapsed = advance(useRealTime ? startTime : elapsed, duration, useRealTime);
				if (sprite != null)
				{
					// The current color is re-read each frame before alpha is replaced, so RGB
					// changes made elsewhere during the fade are kept.
					colorBuffer = sprite.color;
					colorBuffer.a = ease(startAlpha, endAlpha, percent(elapsed, duration), power);
					sprite.color = colorBuffer;
				}
				else
				{
					colorBuffer = textMesh.color;
					colorBuffer.a = ease(startAlpha, endAlpha, percent(elapsed, duration), power);
					textMesh.color = colorBuffer;
					textMesh.Commit();
				}
				yield return null;
			}
			while (elapsed < duration);

			// Unlike the other tweens, the final write re-evaluates the ease at the last elapsed
			// value rather than choosing by easeType index.
			if (sprite != null)
			{
				colorBuffer = sprite.color;
				colorBuffer.a = ease(startAlpha, endAlpha, percent(elapsed, duration), power);
				sprite.color = colorBuffer;
			}
			else
			{
				colorBuffer = textMesh.color;
				colorBuffer.a = ease(startAlpha, endAlpha, percent(elapsed, duration), power);
				textMesh.color = colorBuffer;
				textMesh.Commit();
			}
	    }

		/*! waits for some time, in real time or in game time. Returns the coroutine IEnumerator.
		\param duration time to wait, in seconds.
		*/
		public static IEnumerator WaitFor(float duration, bool useRealTime)
		{
			if (useRealTime)
			{
				// Turns the duration into an absolute deadline on the unscaled real-time clock, so
				// time scaling does not stretch the wait.
				duration = duration + Time.realtimeSinceStartup;
				do
				{
					yield return null;
				}
				while (Time.realtimeSinceStartup < duration);
			}
			else
			{
				float elapsed = ValueTable.GetFloat(74978);
				do
				{
					// Time.deltaTime follows Time.timeScale, so this wait stretches or freezes
					// with game time. The frame's delta is added before yielding.
					elapsed = elapsed + Time.deltaTime;
					yield return null;
				}
				while (elapsed < duration);
			}
		}

	    /// <summary>
	    /// Every easing function returns origin + (destiny - origin) * factor, except tlerpStep,
	    /// which picks one endpoint.
	    /// </summary>
	    private delegate Vector3 Vector3Ease(Vector3 origin, Vector3 destiny, float percentage, float power);
		private delegate float FloatEase(float origin, float destiny, float percentage, float power);
		private delegate Color ColorEase(Color origin, Color destiny, float percentage, float power);

		/// <summary>
		/// The factor is percentage itself and power is ignored; 0.75 from (0,0,0) to (4,0,0) gives
		/// (3,0,0).
		/// </summary>
		private static Vector3 tlerpLin(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * percentage;
		}

		private static Color tlerpLin(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * percentage;
		}

		private static float tlerpLin(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * percentage;
		}

		/// <summary>
		/// The factor is Localizer.RandomUtil.SampleSin of a table-scaled percentage, divided and
		/// offset by table values, then raised to an exponent built from power. power - power % k
		/// rounds a positive power down to a multiple of k, so powers between two multiples give
		/// the same curve.
		/// </summary>
		private static Vector3 tlerpPow(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(3860) + ValueTable.GetFloat(3864) * percentage) / ValueTable.GetFloat(3868) + ValueTable.GetFloat(3872), ValueTable.GetFloat(3876) / (power - power % ValueTable.GetFloat(3880) + ValueTable.GetFloat(3884)));
		}

		private static Color tlerpPow(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(3888) + ValueTable.GetFloat(3892) * percentage) / ValueTable.GetFloat(3896) + ValueTable.GetFloat(3900), ValueTable.GetFloat(3904) / (power - power % ValueTable.GetFloat(3908) + ValueTable.GetFloat(3912)));
		}

		private static float tlerpPow(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(3916) + ValueTable.GetFloat(3920) * percentage) / ValueTable.GetFloat(3924) + ValueTable.GetFloat(3928), ValueTable.GetFloat(3932) / (power - power % ValueTable.GetFloat(3936) + ValueTable.GetFloat(3940)));
		}

		/// <summary>
		/// Like tlerpPow, but Mathf.Max holds the base at or above a table value before the
		/// exponent is applied, and percentage is divided inside the SampleSin argument.
		/// </summary>
		private static Vector3 tlerpPowClamped(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Mathf.Max(ValueTable.GetFloat(3944), Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(3948) + ValueTable.GetFloat(3952) * percentage / ValueTable.GetFloat(3956))), ValueTable.GetFloat(3960) / (power - power % ValueTable.GetFloat(3964) + ValueTable.GetFloat(3968)));
		}

		private static Color tlerpPowClamped(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Mathf.Max(ValueTable.GetFloat(3972), Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(3976) + ValueTable.GetFloat(3980) * percentage / ValueTable.GetFloat(3984))), ValueTable.GetFloat(3988) / (power - power % ValueTable.GetFloat(3992) + ValueTable.GetFloat(3996)));
		}

		private static float tlerpPowClamped(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Mathf.Max(ValueTable.GetFloat(4000), Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4004) + ValueTable.GetFloat(4008) * percentage / ValueTable.GetFloat(4012))), ValueTable.GetFloat(4016) / (power - power % ValueTable.GetFloat(4020) + ValueTable.GetFloat(4024)));
		}

		/// <summary>
		/// Like tlerpPow, but the SampleSin result is only offset by a table value, not divided,
		/// before the exponent.
		/// </summary>
		private static Vector3 tlerpPowShifted(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4028) + ValueTable.GetFloat(4032) * percentage / ValueTable.GetFloat(4036)) + ValueTable.GetFloat(4040), ValueTable.GetFloat(4044) / (power - power % ValueTable.GetFloat(4048) + ValueTable.GetFloat(4052)));
		}

		private static Color tlerpPowShifted(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4056) + ValueTable.GetFloat(4060) * percentage / ValueTable.GetFloat(4064)) + ValueTable.GetFloat(4068), ValueTable.GetFloat(4072) / (power - power % ValueTable.GetFloat(4076) + ValueTable.GetFloat(4080)));
		}

		private static float tlerpPowShifted(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4084) + ValueTable.GetFloat(4088) * percentage / ValueTable.GetFloat(4092)) + ValueTable.GetFloat(4096), ValueTable.GetFloat(4100) / (power - power % ValueTable.GetFloat(4104) + ValueTable.GetFloat(4108)));
		}

		/// <summary>
		/// Returns origin only when percentage equals the table value exactly; any other percentage
		/// gives destiny at once. power is ignored.
		/// </summary>
		private static Vector3 tlerpStep(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return percentage == ValueTable.GetFloat(4112) ? origin : destiny;
		}

		private static Color tlerpStep(Color origin, Color destiny, float percentage, float power)
		{
			return percentage == ValueTable.GetFloat(4116) ? origin : destiny;
		}

		private static float tlerpStep(float origin, float destiny, float percentage, float power)
		{
			return percentage == ValueTable.GetFloat(4120) ? origin : destiny;
		}

		/// <summary>
		/// Mathf.PingPong raises the factor from 0 up to the table length and back down as
		/// percentage grows past it. power is ignored.
		/// </summary>
		private static Vector3 tlerpPingPong(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.PingPong(percentage, ValueTable.GetFloat(4124));
		}

		private static Color tlerpPingPong(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.PingPong(percentage, ValueTable.GetFloat(4128));
		}

		private static float tlerpPingPong(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.PingPong(percentage, ValueTable.GetFloat(4132));
		}

		/// <summary>
		/// Like tlerpPow, but percentage is multiplied by two table factors inside the SampleSin
		/// argument.
		/// </summary>
		private static Vector3 tlerpPowScaled(Vector3 origin, Vector3 destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4136) + ValueTable.GetFloat(4140) * percentage * ValueTable.GetFloat(4144)) / ValueTable.GetFloat(4148) + ValueTable.GetFloat(4152), ValueTable.GetFloat(4156) / (power - power % ValueTable.GetFloat(4160) + ValueTable.GetFloat(4164)));
		}

		private static Color tlerpPowScaled(Color origin, Color destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4168) + ValueTable.GetFloat(4172) * percentage * ValueTable.GetFloat(4176)) / ValueTable.GetFloat(4180) + ValueTable.GetFloat(4184), ValueTable.GetFloat(4188) / (power - power % ValueTable.GetFloat(4192) + ValueTable.GetFloat(4196)));
		}

		private static float tlerpPowScaled(float origin, float destiny, float percentage, float power)
		{
			return origin + (destiny - origin) * Mathf.Pow(Localizer.RandomUtil.SampleSin(ValueTable.GetFloat(4200) + ValueTable.GetFloat(4204) * percentage * ValueTable.GetFloat(4208)) / ValueTable.GetFloat(4212) + ValueTable.GetFloat(4216), ValueTable.GetFloat(4220) / (power - power % ValueTable.GetFloat(4224) + ValueTable.GetFloat(4228)));
		}

		/*! advances the elapsed time of an operation, capped at its duration.
		\param time the start time when using real time, otherwise the time elapsed so far.
		\param duration the amount of time the operation lasts, in seconds.
		\return the time elapsed since the start.
		*/
		private static float advance(float time, float duration, bool useRealTime)
		{
			// In real-time mode the elapsed value is measured again from the start each frame, so
			// a long frame cannot make it drift. In game time it grows by each frame's delta.
			// Either way Mathf.Min caps it at duration so the caller's loop ends.
			float elapsed;
			if (useRealTime)
				elapsed = Time.realtimeSinceStartup - time;
			else
				elapsed = time + Time.deltaTime;
			return Mathf.Min(elapsed, duration);
		}

	    /*! shortcut for readability. Calculates the time proportion (percentage) that has passed, since the start.
	    \param time the time elapsed since the start.
	    \param duration the amount of time the operation lasts, in seconds.
	    \return the percentage of the operation that was already executed.
	    */
	    private static float percent(float time, float duration)
	    {
			// percent(1.5, 2) returns 0.75. Once time reaches duration, or when duration equals
			// the table value, it returns a table value instead of dividing. Since advance caps
			// elapsed at duration, each tween's last loop frame takes this branch.
			if (duration != ValueTable.GetFloat(4232) && !(time >= duration))
				return time / duration;
			return ValueTable.GetFloat(4236);
	    }
	}

}
