using UnityEngine;
using System;
using System.Collections.Generic;
using PlayerResponse;
using Gameplay;

public class DefibrillatorHelpGUIController : AnimatedTextBase
{
	/// <summary>
	/// "Defibrillator Name" (item name), used as the literal item NAME for the small tooltip.
	/// </summary>
	private tk2dTextMesh _lblDefibName; 

	/// <summary>
	/// Description of the defibrillator
	/// </summary>
	private tk2dTextMesh _lblDefibDescription; 
	
	/// <summary>
	/// This sprite will show example GUI popup that the defibrillator is supposed to shock to alert the user appropriately when U r about to die
	/// </summary>
	private tk2dSprite _exampleDyingGUI;

	private float _nextSwitchTime;
	private int _cycle;// 2 animation cycles of sorts
	private static Dictionary<string, int> _actionIndices;
	private int[] _spriteIDArray = new int[2]; //2
	private float _switchInterval = .75f;

	void Start()
	{
		_lblDefibName = this.transform.FindChild("lblDefibName").GetComponent<tk2dTextMesh>();
		_lblDefibDescription = this.transform.FindChild("lblDefibDescription").GetComponent<tk2dTextMesh>();

		_exampleDyingGUI = this.transform.FindChild("GUITexturePlace").GetComponent<tk2dSprite>();
	}

	void Update()
	{
		// Time.realtimeSinceStartup ignores Time.timeScale, so the picture keeps switching even
		// while game time is slowed or stopped behind this panel.
		if (Time.realtimeSinceStartup >= _nextSwitchTime)
		{	// the order matters if we are animating things
			// Flips _cycle between 0 and 1, so each interval picks the other entry of
			// _spriteIDArray.
			_cycle = ++_cycle % 2;

			_exampleDyingGUI.spriteId = _spriteIDArray[_cycle];

			// Schedules the next switch _switchInterval (0.75 s) from now rather than from the
			// previous deadline, so a slow frame never causes several switches in a row.
			_nextSwitchTime = Time.realtimeSinceStartup + _switchInterval;
		}
	}

	/// <summary>
	/// Some initial actions must be run AFTER (not in parallel with) the start()
	/// </summary>
	public override void ShowEffect()
	{
		// MUST call base first
		base.ShowEffect();

		// SetDescription uses the labels and sprite found in Start, so Start must already have
		// run.
		SetDescription();
	}

	/// <summary>
	/// Sets the initial text, as well as caching the sprite ID's for the animation
	/// </summary>
	private void SetDescription()
	{
		SetLabelText("exp_name_defib");
	}

	public override void Action(string name)
	{
		if (name != null)
		{
			// Static, so every instance shares one table, built on the first Action call.
			if (_actionIndices == null) // static lazy load
			{
				_actionIndices = new Dictionary<string, int>(1);
				_actionIndices.Add("btnBack", 0);
			}

			int actionIndex;
			// Names missing from the table, and a null name, do nothing.
			if (_actionIndices.TryGetValue(name, out actionIndex))
			{
				switch(actionIndex)
				{
					case 0:
						//close gui
						PageNavigator.Instance.Pop();
						LevelManager.Instance.GuiManager.ResumeGui();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Sets the label texts and caches the sprite ID's for the animation
	/// </summary>
	/// <param name="title">Item Name</param>
	private void SetLabelText(string title)
	{
		Localizer2.Instance.ApplyText(_lblDefibName,
			string.Format(StringTable.Get(978),
			              title));

		Localizer2.Instance.ApplyText(_lblDefibDescription,
			string.Format("Give me life as the hero with the most Lives Saved, or your HP will go to 0!!", // NO TEXT KEY NOT LKOCALIZED
			              title)); // item name

		// Sprite names are built from title; for "exp_name_defib" this gives
		// "CovenantEye_CovenantEyeexp_name_defib_gui_Idle_FRONT_LEFT".
		_spriteIDArray[0] = _exampleDyingGUI.Collection.GetSpriteIdByName(string.Format(
			"CovenantEye_CovenantEye{0}_gui_Idle_FRONT_LEFT", 
			title));

		_exampleDyingGUI.spriteId = _spriteIDArray[0];

		_spriteIDArray[1] =  _exampleDyingGUI.Collection.GetSpriteIdByName(string.Format(
			"CovenantEye_CovenantEye{0}_gui_Damage_FRONT_LEFT",  
			title));

		// Starts the interval timer from the moment the idle frame is shown.
		_nextSwitchTime = Time.realtimeSinceStartup + _switchInterval;
		_cycle = 1;
	}
}
