/*
 * Each frame, checks whether any live touch hits the button and animates it when that state flips.
 * On release, a click fires only if an ending touch hits the button and the button moved less than
 * a ValueTable threshold since the press, so sliding it does not click; the click coroutine plays
 * effects, waits, then performs the action.
 */
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public class SliderButton : RectangleButton
{
	private bool isDown;

	private bool wasDown;

	private bool wasReleased;

	private Vector3 dragStart = Vector3.zero;

	/// <summary>
	/// Clears a stale press so the pressed animation does not persist across enable and disable.
	/// </summary>
	private void OnEnable()
	{
		if (isDown)
		{
			ApplyAnimationState(false);
			isDown = false;
		}
	}

	private void OnDisable()
	{
		if (isDown)
		{
			ApplyAnimationState(false);
			isDown = false;
		}
	}

	protected override void Update()
	{
		// The previous frame's state is kept so the animation changes only on transitions.
		wasDown = isDown;
		if (IsActive || Selected || Manager == null || !Manager.IsSwitchedOn || (!ignoreBlocking && Manager.InputBlocked))
		{
			isDown = false;
		}
		else
		{
			UpdateState();
		}
		if (wasDown == isDown)
		{
			return;
		}
		if (isDown)
		{
			// A zero BaseScale means no base values were captured yet; the first press stores
			// them.
			if (BaseScale == Vector3.zero)
			{
				BaseScale = (Sprite ? Sprite.scale : base.transform.localScale);
				BaseLocalPosition = base.transform.localPosition;
			}
			dragStart = base.transform.position;
			ApplyAnimationState(true);
		}
		else
		{
			ApplyAnimationState(false);
			if (IsActive || !CheckTouch())
			{
				return;
			}
			// Vector2.Distance drops z, so only x and y count toward the drag distance.
			if (Vector2.Distance(dragStart, base.transform.position) < ValueTable.GetFloat(192))
			{
				StartCoroutine(ClickButton());
			}
		}
	}

	private bool UpdateState()
	{
		isDown = false;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if (HitTest(GameSettings.Instance.GetTouchWorldPosition(touch)))
				{
					isDown = true;
				}
			}
		}
		return isDown;
	}

	private bool CheckTouch()
	{
		wasReleased = false;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (HitTest(GameSettings.Instance.GetTouchWorldPosition(touch)))
				{
					wasReleased = true;
				}
			}
		}
		return wasReleased;
	}

	private IEnumerator ClickButton()
	{
		Active = true;
		if (Effects != null)
		{
			Effects.Play();
		}
		// Yields at least one frame even without an animation; PerformAction waits until the effect
		// stops.
		do
		{
			yield return null;
		}
		while (Effects != null && Effects.IsPlaying);
		Active = false;
		PerformAction();
	}
}
