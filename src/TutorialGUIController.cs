/*
 * Drives a paged tutorial panel. Start caches child components and the page highlighter sprites.
 * ShowEffect resets the page state and shows the selected page. Action routes button names to
 * close, next or previous. SetTutorialByIndex updates the labels, highlighters, button states and
 * image frames, and Update cycles those frames while animateImages is set. Each page change
 * records the old index in previousPageIndex so its highlighter can be restored.
 */
using System;
using System.Collections.Generic;
using static Constants;
using Gameplay;
using UnityEngine;

/// <summary>
/// Paged tutorial: one title, description, highlighter and image per page, with
/// previous and next buttons.
/// </summary>
public class TutorialGUIController : AnimatedTextBase
{
	private tk2dTextMesh titleLabel;

	private tk2dTextMesh descriptionLabel;

	private tk2dSprite imageSprite;

	private Button previousButton;

	private Button nextButton;

	/// <summary>
	/// Upper bound for next navigation and for the next button's Selected state.
	/// </summary>
	private int pageCount = ValueTable.GetInt(2628);

	private int selectedPageIndex;

	/// <summary>
	/// SetTutorialByIndex compares this with a table value. When they are equal, no old highlighter
	/// is reset.
	/// </summary>
	private int previousPageIndex = ValueTable.GetInt(2632);

	/// <summary>
	/// Eight titles, one per page index. Each title is formatted into the title text, the
	/// description text and the image sprite names.
	/// </summary>
	private string[] tutorialTitles = new string[]
	{
		StringTable.Get(4135), StringTable.Get(4162), StringTable.Get(4193), StringTable.Get(4222), StringTable.Get(4253), StringTable.Get(4288), StringTable.Get(4317), StringTable.Get(4354)
	};

	private tk2dSprite[] pageHighlighters = new tk2dSprite[ValueTable.GetInt(2672)];

	/// <summary>
	/// Captured from one highlighter in Start and used to restore highlighters that are not
	/// selected. The selected one is set to Vector3.one.
	/// </summary>
	private Vector3 originalHighlighterScale = Vector3.zero;

	private tk2dSpriteCollectionData tutorialImagesSpriteCollectionData;

	/// <summary>
	/// Image frames that Update cycles through. SetTutorialByIndex fills them by sprite name.
	/// </summary>
	private int[] tutorialImagesSpriteIds = new int[ValueTable.GetInt(2676)];

	private bool animateImages = ValueTable.GetInt(2680) != 0;

	/// <summary>
	/// Realtime at which the next frame switch is due. realtimeSinceStartup is unaffected by
	/// Time.timeScale.
	/// </summary>
	private float animateImageCheckTimer;

	private float animateImageCheckInterval = ValueTable.GetFloat(2684);

	private int currentAnimatedImageIndex;

	/// <summary>
	/// Static and built lazily on the first non-null Action call, so all instances share it.
	/// </summary>
	private static Dictionary<string, int> actionMap;

	public TutorialGUIController()
	{
	}

	private void Start()
	{
		titleLabel = transform.FindChild(StringTable.Get(1)).GetComponent<tk2dTextMesh>();
		descriptionLabel = transform.FindChild(StringTable.Get(917)).GetComponent<tk2dTextMesh>();
		imageSprite = transform.FindChild(StringTable.Get(940)).GetComponent<tk2dSprite>();
		tutorialImagesSpriteCollectionData = imageSprite.Collection;
		previousButton = transform.FindChild(StringTable.Get(3969)).GetComponent<Button>();
		nextButton = transform.FindChild(StringTable.Get(3994)).GetComponent<Button>();
		// Each highlighter is found under one container child, by a name formatted from the loop
		// index plus a table offset.
		for (int i = ValueTable.GetInt(2504); i < pageHighlighters.Length; i += ValueTable.GetInt(2512))
		{
			pageHighlighters[i] = transform.FindChild(StringTable.Get(4011)).FindChild(string.Format(StringTable.Get(4032), i + ValueTable.GetInt(2508))).GetComponent<tk2dSprite>();
		}
		originalHighlighterScale = pageHighlighters[ValueTable.GetInt(2516)].transform.localScale;
	}

	private void Update()
	{
		if (animateImages)
		{
			if (Time.realtimeSinceStartup >= animateImageCheckTimer)
			{
				// The index advances and wraps modulo a table value, so only frames below that
				// count are shown.
				currentAnimatedImageIndex = (currentAnimatedImageIndex + ValueTable.GetInt(2520)) % ValueTable.GetInt(2524);
				imageSprite.spriteId = tutorialImagesSpriteIds[currentAnimatedImageIndex];
				// The next switch is scheduled from the current time, so a late frame delays the
				// switch instead of bunching switches together.
				animateImageCheckTimer = Time.realtimeSinceStartup + animateImageCheckInterval;
			}
		}
	}

	public override void ShowEffect()
	{
		base.ShowEffect();
		InitializeUIPanel();
	}

	private void InitializeUIPanel()
	{
		// The indices are reset on every show, so reopening the panel starts the tutorial fresh.
		selectedPageIndex = ValueTable.GetInt(2528);
		previousPageIndex = ValueTable.GetInt(2532);
		// All highlighters are reset to white and their original scale before the selected one is
		// highlighted.
		for (int i = ValueTable.GetInt(2536); i < pageHighlighters.Length; i += ValueTable.GetInt(2540))
		{
			pageHighlighters[i].color = Color.white;
			pageHighlighters[i].gameObject.transform.localScale = originalHighlighterScale;
		}
		SetTutorialByIndex(selectedPageIndex);
	}

	public override void Action(string name)
	{
		// A null name, or a name missing from actionMap, does nothing.
		if (name != null)
		{
			if (actionMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(ValueTable.GetInt(2544));
				dictionary.Add(StringTable.Get(955), ValueTable.GetInt(2548));
				dictionary.Add(StringTable.Get(3994), ValueTable.GetInt(2552));
				dictionary.Add(StringTable.Get(3969), ValueTable.GetInt(2556));
				actionMap = dictionary;
			}
			int actionIndex;
			if (actionMap.TryGetValue(name, out actionIndex))
			{
				// The map stores table values. Only stored values of 0, 1 or 2 trigger an action.
				switch (actionIndex)
				{
				case 0:
					PageNavigator.Instance.Pop();
					break;
				case 1:
					ChangeToNextTutorial();
					break;
				case 2:
					ChangeToPreviousTutorial();
					break;
				}
			}
		}
	}

	private void SetTutorialByIndex(int tutorialIndex)
	{
		Localizer2.Instance.ApplyText(titleLabel, string.Format(StringTable.Get(4047), tutorialTitles[tutorialIndex]));
		Localizer2.Instance.ApplyText(descriptionLabel, string.Format(StringTable.Get(4064), tutorialTitles[tutorialIndex]));
		pageHighlighters[tutorialIndex].color = ColorPalette.Highlight;
		pageHighlighters[tutorialIndex].gameObject.transform.localScale = Vector3.one;
		// This restores the old page's highlighter unless previousPageIndex holds the table
		// sentinel.
		if (previousPageIndex != ValueTable.GetInt(2560))
		{
			pageHighlighters[previousPageIndex].color = Color.white;
			pageHighlighters[previousPageIndex].gameObject.transform.localScale = originalHighlighterScale;
		}
		// Each button's Selected flag is recomputed from whether the index sits at its boundary.
		previousButton.Selected = (tutorialIndex == ValueTable.GetInt(2564));
		nextButton.Selected = (tutorialIndex == pageCount - ValueTable.GetInt(2568));
		// The first frame is always looked up from the title-based sprite name and is shown at
		// once.
		tutorialImagesSpriteIds[ValueTable.GetInt(2572)] = tutorialImagesSpriteCollectionData.GetSpriteIdByName(string.Format(StringTable.Get(4085), tutorialTitles[tutorialIndex]));
		imageSprite.spriteId = tutorialImagesSpriteIds[ValueTable.GetInt(2576)];
		// For pages other than two table-chosen indices, a second frame is loaded and animation
		// restarts one interval ahead from a reset frame index. For those two pages, only the
		// animation flag is set.
		if (tutorialIndex != ValueTable.GetInt(2580) && tutorialIndex != ValueTable.GetInt(2584))
		{
			tutorialImagesSpriteIds[ValueTable.GetInt(2588)] = tutorialImagesSpriteCollectionData.GetSpriteIdByName(string.Format(StringTable.Get(4110), tutorialTitles[tutorialIndex]));
			animateImages = (ValueTable.GetInt(2592) != 0);
			animateImageCheckTimer = Time.realtimeSinceStartup + animateImageCheckInterval;
			currentAnimatedImageIndex = ValueTable.GetInt(2596);
		}
		else
		{
			animateImages = (ValueTable.GetInt(2600) != 0);
		}
	}

	private void ChangeToNextTutorial()
	{
		// Does nothing at the last page, which keeps the index in range for tutorialTitles and
		// pageHighlighters.
		if (selectedPageIndex < pageCount - ValueTable.GetInt(2604))
		{
			SetPreviousNextButtonsDisabled(ValueTable.GetInt(2608) != 0);
			// The old index is stored before the change so SetTutorialByIndex can restore its
			// highlighter.
			previousPageIndex = selectedPageIndex;
			selectedPageIndex += ValueTable.GetInt(2612);
			SetTutorialByIndex(selectedPageIndex);
		}
	}

	private void ChangeToPreviousTutorial()
	{
		// Does nothing at the lower bound, the mirror of the check in ChangeToNextTutorial.
		if (selectedPageIndex > ValueTable.GetInt(2616))
		{
			SetPreviousNextButtonsDisabled(ValueTable.GetInt(2620) != 0);
			previousPageIndex = selectedPageIndex;
			selectedPageIndex -= ValueTable.GetInt(2624);
			SetTutorialByIndex(selectedPageIndex);
		}
	}

	private void SetPreviousNextButtonsDisabled(bool disabled)
	{
		// Both buttons get the same flag, and SetTutorialByIndex then recomputes each one.
		previousButton.Selected = disabled;
		nextButton.Selected = disabled;
	}
}
