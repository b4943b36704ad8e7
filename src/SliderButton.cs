using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public class SliderButton : RectangleButton
{
	private bool wasDown;

	private bool wasCanceled;

	private Vector3 dragStart = Vector3.zero;

	private void OnEnable()
	{
		if (isDown)
		{
			SetState(false);
			isDown = false;
		}
	}

	private void OnDisable()
	{
		if (isDown)
		{
			SetState(false);
			isDown = false;
		}
	}

	protected override void Update()
	{
		// Only press and release transitions act below.
		wasDown = isDown;
		if (touchLocked || disableButton || controller == null || !controller.isActive || (ignoreParentState && controller.touchLocked))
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
			// Rest scale and position are captured once, on the first press.
			if (normalScale == Vector3.zero)
			{
				normalScale = (spriteImage ? spriteImage.scale : base.transform.localScale);
				normalPosition = base.transform.localPosition;
			}
			dragStart = base.transform.position;
			SetState(true);
		}
		else
		{
			SetState(false);
			// A release counts only if a touch ended or was canceled inside the button this frame.
			if (touchLocked || !CheckTouch())
			{
				return;
			}
			// Compares world positions, so sliding the panel after the press suppresses the click.
			if (Vector2.Distance(dragStart, base.transform.position) < ValueTable.GetFloat(192))
			{
				StartCoroutine(ClickButton());
			}
		}
	}

	private bool UpdateState()
	{
		isDown = false;
		Touch[] array = Input.touches;
		foreach (Touch touch in array)
		{
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if (InRange(GameSettings.Instance.GetTouchWorldPosition(touch)))
				{
					isDown = true;
				}
			}
		}
		return isDown;
	}

	private bool CheckTouch()
	{
		wasCanceled = false;
		Touch[] array = Input.touches;
		foreach (Touch touch in array)
		{
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (InRange(GameSettings.Instance.GetTouchWorldPosition(touch)))
				{
					wasCanceled = true;
				}
			}
		}
		return wasCanceled;
	}

	private IEnumerator ClickButton()
	{
		isClicking = true;
		if (clickAnimation != null)
		{
			clickAnimation.Play();
		}
		// Yields at least one frame even without an animation; OnClick waits until the effect
		// stops.
		do
		{
			yield return null;
		}
		while (clickAnimation != null && clickAnimation.isPlaying);
		isClicking = false;
		OnClick();
	}
}
