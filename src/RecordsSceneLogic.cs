/*
 * Drives a records screen that has a scrollable list of entries and a detail view. Awake creates
 * the entries through InitializeAchievements and positions the list, and Start shows the gem
 * count. Update sends a key press through the same back action the buttons use. On back, Action
 * either leaves the scene or closes the detail view. On any other action string, it parses a level
 * number, unlocks and saves it the first time, and opens the detail view through ShowRecords.
 * Because the scroll areas are found in InitializeAchievements, Action and ShowRecords rely on
 * Awake having run first.
 */
using Gameplay;
using UnityEngine;

#region UI
public class RecordsSceneLogic : GUIManager
{
	private ScrollArea _mainScrollArea;
	
	private ScrollArea _secondaryScrollArea;
	
	private float _scrollPosition;

	private tk2dTextMesh _levelName;

	private tk2dTextMesh _levelRecord;

	private Record _record;

	private int _examinedLevel = ValueTable.GetInt(57442);

	private void Awake()
	{
		PageNavigator.Instance.SetZoomRoot(GameObject.Find(StringTable.Get(13287)));
		CheckpointManager.Instance.SetCheckpoint(StringTable.Get(17095), ValueTable.GetInt(57362) != 0);
		InitializeAchievements();
	}

	private void Start()
	{
		Localizer2.Instance.ApplyText(GameObject.Find(StringTable.Get(17114)).GetComponent<tk2dTextMesh>(), StringTable.Get(17135));
		var sum = GameObject.Find(StringTable.Get(17168)).GetComponent<tk2dTextMesh>();
		sum.text = PlayerController.Instance.GemCount.ToString();
		// maxChars is set to the text length so the mesh has room for the whole number before
		// Commit.
		sum.maxChars = sum.text.Length;
		sum.Commit();
	}

	private void Update()
	{
		if (Input.GetKeyDown((KeyCode)ValueTable.GetInt(57366)))
		{
			Action(StringTable.Get(294));
		}
	}

	public override void Action(string action)
	{
		if (action.Equals(StringTable.Get(294)))
		{
			// The active state of this child decides the branch: if it is active, back loads
			// another scene; otherwise table flags set the child, the secondary area and main
			// scrolling to leave the detail view.
			if (transform.GetChild(ValueTable.GetInt(57370)).gameObject.activeSelf)
			{
				Preferences.Instance.LoadScene(StringTable.Get(352), ValueTable.GetInt(57374) != 0);
			}
			else
			{
				transform.GetChild(ValueTable.GetInt(57378)).gameObject.SetActive(ValueTable.GetInt(57382) != 0);
				_secondaryScrollArea.gameObject.SetActive(ValueTable.GetInt(57386) != 0);
				_mainScrollArea.enabled = ValueTable.GetInt(57390) != 0;
			}
		}
		else
		{
			// If the text after the skipped prefix is "7", _examinedLevel becomes 7; if it is not
			// a number, TryParse leaves 0.
			_examinedLevel = ValueTable.GetInt(57394);
			int.TryParse(action.Substring(ValueTable.GetInt(57398)), out _examinedLevel);
			// Levels below the table threshold load a different scene instead of showing records.
			if (_examinedLevel >= ValueTable.GetInt(57402))
			{
				// IsEnabled is set here and set again at the end of ShowRecords, so the two
				// settings bracket the delay.
				IsEnabled = ValueTable.GetInt(57406) != 0;
				// UnlockedWeapons is indexed by the level, so the parsed number must fall within
				// its bounds.
				if (!PlayerController.Instance.UnlockedWeapons[_examinedLevel])
				{
					PlayerController.Instance.UnlockedWeapons[_examinedLevel] = ValueTable.GetInt(57410) != 0;
					// The player snapshot is refreshed before the primary save, so that save holds the
					// unlock.
					SaveManager.Instance.Player.LoadFromWorld();
					SaveManager.Instance.SavePrimary();
				}
				StartCoroutine(ShowRecords());
			}
			else
			{
				Preferences.Instance.LoadScene(StringTable.Get(17179), ValueTable.GetInt(57414) != 0);
			}
		}
	}

	//Switches from the list to the detail view of the examined entry after a short delay
	private System.Collections.IEnumerator ShowRecords()
	{
		yield return new WaitForSeconds(ValueTable.GetFloat(77270));
		_mainScrollArea.enabled = ValueTable.GetInt(77278) != 0;
		transform.GetChild(ValueTable.GetInt(77282)).gameObject.SetActive(ValueTable.GetInt(77286) != 0);
		_secondaryScrollArea.gameObject.SetActive(ValueTable.GetInt(77290) != 0);
		Localizer2.Instance.ApplyText(_levelRecord, StringTable.Get(17238) + _examinedLevel + StringTable.Get(1));
		// The title joins two localized strings, both keyed from the same level-based prefix, with
		// a separator between them.
		_levelName.text = Localizer2.Instance.GetLocalizedString(StringTable.Get(17238) + _examinedLevel + StringTable.Get(917)) + StringTable.Get(1394) + Localizer2.Instance.GetLocalizedString(StringTable.Get(17238) + _examinedLevel + StringTable.Get(2830));
		_levelName.maxChars = _levelName.text.Length;
		_levelName.Commit();
		// Bounds are recomputed after the area is activated and its text has changed, before the
		// position is set.
		_secondaryScrollArea.UpdateScreenBounds();
		_secondaryScrollArea.AxisPosition = ValueTable.GetFloat(77294);
		IsEnabled = ValueTable.GetInt(77298) != 0;
	}

	//Initializes the record entries and scrolls to the first one that is affordable but not yet unlocked
	private void InitializeAchievements()
	{
		_secondaryScrollArea = GameObject.Find(StringTable.Get(17190)).GetComponent<ScrollArea>();
		_levelName = _secondaryScrollArea.transform.FindChild(StringTable.Get(2830)).GetComponent<tk2dTextMesh>();
		_levelRecord = _secondaryScrollArea.transform.FindChild(StringTable.Get(1)).GetComponent<tk2dTextMesh>();
		_secondaryScrollArea.gameObject.SetActive(ValueTable.GetInt(57418) != 0);
		_scrollPosition = ValueTable.GetFloat(57422);
		_record = null;
		// One pooled entry is spawned for each IndexTable value, and its index goes to Setup.
		for (int i = ValueTable.GetInt(57426); i < IndexTable.Values.Length; i += ValueTable.GetInt(57438))
		{
			_record = PoolManager.Spawn(StringTable.Get(17199)).GetComponent<Record>();
			_record.Setup(i, this);
			// Equality with the table value marks the position as not yet chosen, so only the
			// first qualifying entry is selected. That entry is one whose cost is covered by the
			// gem count and whose weapon is still locked; for example, with 50 gems, a locked
			// entry costing 30 qualifies.
			if (i >= ValueTable.GetInt(57430) && _scrollPosition == ValueTable.GetFloat(57434) && PlayerController.Instance.GemCount >= IndexTable.Values[i] && !PlayerController.Instance.UnlockedWeapons[i])
			{
				// The entry's local y is negated so that scrolling by it brings the entry into
				// view.
				_scrollPosition = -_record.transform.localPosition.y;
			}
		}
		// The main area's bounds are updated only after every entry has been spawned.
		_mainScrollArea = GetComponent<ScrollArea>();
		_mainScrollArea.UpdateScreenBounds();
		_mainScrollArea.AxisPosition = _scrollPosition;
	}
}
#endregion
