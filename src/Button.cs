using System.Collections;
using UnityEngine;
using Gameplay;

public abstract class Button : MonoBehaviour
{
	public bool ignoreBlocking;
	public GUIManager Manager;

	#region Public Members
	public bool Selected
	{
		get { return mDisabled; }
		// Recolors only on change; selecting keeps the current color for deselecting to restore,
		// so a repeated select would keep the dimmed one.
		set { if (mDisabled != value) { mDisabled = value; ChangeColor(); } }
	}
	public bool IsActive { get { return Active; } }
	public ButtonId CurrentState { get { return Status; } }
	public string ActionName = string.Empty;
	public TextAnchor Anchor = TextAnchor.MiddleCenter;
	public ButtonAnimations AnimationType = ButtonAnimations.ColorChangeOnClick;

	public float AnimationDuration = 0.25f;
	#endregion

	#region Protected Members
	protected Vector2 Offset2D { get { return Offset; } }
	protected Vector2 Extents
	{
		get
		{
			if (renderer != null)
			{
				spriteWidthAndHeight.x = renderer.bounds.extents.x;
				spriteWidthAndHeight.y = renderer.bounds.extents.y;
			}

			return spriteWidthAndHeight;
		}
	}

	protected Vector3 Offset
	{
		get
		{
			// TextAnchor counts 0-8 row by row: %3==0 is the left column and /3==0 the top row.
			// MiddleLeft (3) gives y 0.5.
			if (renderer != null)
			{
				// Offset of 0.5f to push the pivot to the middle of the sprite.
				spritePivotOffset.x = ((int)Anchor % 3 == 0) ? transform.position.x - renderer.bounds.center.x : 0.5f;
				spritePivotOffset.y = ((int)Anchor / 3 == 0) ? transform.position.y - renderer.bounds.center.y : 0.5f;
				spritePivotOffset.z = transform.position.z - renderer.bounds.center.z;
			}
			else
			{
				spritePivotOffset = Vector3.zero;
			}

			return spritePivotOffset;
		}
	}

	protected ButtonId Status = ButtonId.None;
	protected Vector3 BaseLocalPosition = Vector3.zero;
	protected Vector3 BaseScale = Vector3.zero;
	#endregion

	#region Protected Abstract Members
	protected abstract bool HitTest(Vector2 point);
	#endregion

	#region Private
	private bool mDisabled;
	private Vector2 spriteWidthAndHeight = Vector2.zero;
	private Color mColor = Color.white;
	private Vector3 spritePivotOffset = Vector3.zero;
	#endregion

	#region Protected memebers
	protected FXPlayer Effects;
	protected bool touched;
	protected tk2dBaseSprite Sprite;
	protected tk2dTextMesh Label;
	protected bool Active;
	#endregion

	#region Unity calls

	protected virtual void Start()
	{
		Sprite = GetComponent<tk2dBaseSprite>();
		if (Sprite == null)
			Label = GetComponent<tk2dTextMesh>();

		Effects = GetComponent<FXPlayer>();

		if(Manager != null)
			Manager.RegisterButton(this);
	}

	void OnEnable()
	{
		if (Active)
		{
			ApplyAnimationState(true);
			Active = false;
		}
    }

	void OnDisable()
	{
		// Restores base scale and position if disabled mid-click, and clears Active so clicks work
		// again.
		if (Active)
		{
			ApplyAnimationState(false);
			Active = false;
        }
    }

	protected virtual void Update()
    {
		// Skips input while animating or selected, without a switched-on manager, or while the
		// manager's input is blocked unless ignoreBlocking is set.
		if (IsActive || Selected || (Manager == null || (!Manager.IsSwitchedOn || (!ignoreBlocking && Manager.InputBlocked)))) 
			return;

		// Execute the clicked sprite logic
		if (CheckTouch())
			StartCoroutine(WhenSpriteClicked());
	}

	protected bool CheckTouch()
	{
		// Reset the check for this frame
		touched = false;

		// Multi-touch input testing
		foreach (Touch t in Input.touches)
		{
			// Only touches that begin this frame count; any one hit is enough.
			if (t.phase != TouchPhase.Began)
				continue;

			if(HitTest(IOHelper.ConvertInputPosition(t)))
				touched = true;
		}

		return touched;
	}

	IEnumerator WhenSpriteClicked()
	{
		// A zero scale means the base values are not captured yet; they are taken once, on the
		// first click.
		if (BaseScale == Vector3.zero)
		{
			BaseScale = Sprite == null ? transform.localScale : Sprite.scale;
			BaseLocalPosition = transform.localPosition;
		}

		// Keeps Update from starting another click until this routine finishes.
		Active = true;

		// Play part of the clicked animation
		if (Effects != null)
			Effects.Play();

		if(!AnimationType.Equals(ButtonAnimations.None))
		{
			ApplyAnimationState(true);

			yield return StartCoroutine(CoroutineHelper.WaitForRealTime(AnimationDuration, true));

			ApplyAnimationState(false);
		}

		// Waits one frame after the animation before releasing the button and running its action.
		yield return null;

		Active = false;

		// Carry out the execution of the button
		PerformAction();
	}
	#endregion

	#region Protected Functions
	protected virtual void PerformAction()
	{
		Manager.Action(ActionName);
	}

	protected void ApplyAnimationState(bool state)
	{
		if (AnimationType.Equals(ButtonAnimations.None))
			return;

		// Enlarges to 1.1x base scale (1 becomes 1.1), then shifts by a tenth of Offset and one
		// unit toward -z.
		if (state)
		{
			// Update the current scale of the button if needed
			if (Sprite == null)
				transform.localScale = (BaseScale * 1.1f);
			else
				Sprite.scale = (BaseScale * 1.1f);

			// Update the current position of the button if it is change for whatever reason
			transform.localPosition = BaseLocalPosition + (Offset / 10.0f) + Vector3.back;
		}
		else
		{
			// Update the button scale and position if anymore updates were made
			if (Sprite == null)
				transform.localScale = BaseScale;
			else
				Sprite.scale = BaseScale;

			transform.localPosition = BaseLocalPosition;
		}
	}
	#endregion

	#region Private Functions
	void ChangeColor()
	{
		if (Sprite != null)
		{
			if (mDisabled)
				mColor = Sprite.color;
			Color color = mColor;

			// Selected dims the kept rgb to 40% and leaves alpha as is; deselected shows it again.
			color.r = color.r * (mDisabled ? 0.4f : 1.0f);
			color.g = color.g * (mDisabled ? 0.4f : 1.0f);
			color.b = color.b * (mDisabled ? 0.4f : 1.0f);

			// Update the color scheme
			Sprite.color = color;
		}
		else if (Label != null)
		{
			if (mDisabled)
				mColor = Label.color;
			Color color = mColor;

			color.r = color.r * (mDisabled ? 0.4f : 1.0f);
			color.g = color.g * (mDisabled ? 0.4f : 1.0f);
			color.b = color.b * (mDisabled ? 0.4f : 1.0f);

			Label.color = color;
			Label.Commit();
		}
	}
	#endregion
}
