/*
 * Runs a tutorial step that looks up its scene objects by name, sets Time.timeScale from a table
 * value and shows a restart or exit sprite chosen by a variant number. OnEnter must run first,
 * since it fills the base-class references, the two hint sprites and _worldImage, which OnExit
 * reads without null checks. OnExit blinks the restart or exit sprite while the variant's counter
 * or ammo check is zero, and otherwise pulses the scale of _worldImage. All animation is timed
 * from _startTime using Time.realtimeSinceStartup, which ignores Time.timeScale.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class AmmoHudState : TutorialStepBase
    {
		private tk2dSprite _restartImage;
		private tk2dSprite _exitImage;

    	/// <summary>
    	/// The base value is read once in the constructor, and OnEnter adds a table step on every
    	/// entry, so a reused instance has a different variant each time it is entered.
    	/// FindStaticImages and both OnExit checks branch on it.
    	/// </summary>
    	private int _variant;

		private tk2dSprite _worldImage;
		/// <summary>
		/// Real-time origin for the PingPong animations. OnExit resets it while a hint sprite is
		/// visible, which puts the pulse back at its base scale.
		/// </summary>
		private float _startTime;

		public AmmoHudState()
		{
			gameState = (Constants.GameStateType)ValueTable.GetInt(63651);
			_variant = ValueTable.GetInt(63655);
		}

	    public override void OnEnter()
	    {
	    	base.OnEnter();
			// This must come before FindStaticImages and the sprite visibility choices below,
			// which compare against the updated value.
			_variant += ValueTable.GetInt(63463);
		    // GameObject.Find returns only active objects, so each named object must exist and be
		    // active here, or the chained .transform calls throw.
		    playersRoot = GameObject.Find(StringTable.Get(67));
		    weaponSlot = GameObject.Find(StringTable.Get(3579)).transform.FindChild(StringTable.Get(1243));
		    leftSpawn = GameObject.Find(StringTable.Get(13470)).transform;
		    rightSpawn = GameObject.Find(StringTable.Get(6620)).transform;
		    exitPoint = GameObject.Find(StringTable.Get(13483)).transform;
		    signalA = GameObject.Find(StringTable.Get(12784));
		    signalB = GameObject.Find(StringTable.Get(12813));
		    signalC = GameObject.Find(StringTable.Get(12928));
		    signalD = GameObject.Find(StringTable.Get(12852));
		    signalE = GameObject.Find(StringTable.Get(12891));
		    overlay = GameObject.Find(StringTable.Get(2978));
			Time.timeScale = ValueTable.GetFloat(63467);
			_startTime = Time.realtimeSinceStartup;

			SetPlayersActive(ValueTable.GetInt(63471) != 0);
			ShowSideContainers(ValueTable.GetInt(63475) != 0);
			ShowExitContainer(ValueTable.GetInt(63479) != 0);
			SetLightsEnabled(ValueTable.GetInt(63483) != 0);
			SetLevelSubsystemsEnabled(ValueTable.GetInt(63487) != 0);
			feedback.Hide();
			LevelManager.Instance.GuiManager.ToggleEnabled();
			FindStaticImages();

			_restartImage = GameObject.Find(StringTable.Get(19868)).GetComponent<tk2dSprite>();
			_exitImage = GameObject.Find(StringTable.Get(19891)).GetComponent<tk2dSprite>();

			_restartImage.renderer.enabled = _variant == ValueTable.GetInt(63491)
				? ValueTable.GetInt(63495) != 0
				: ValueTable.GetInt(63499) != 0;
			_exitImage.renderer.enabled = _variant == ValueTable.GetInt(63503)
				? ValueTable.GetInt(63507) != 0
				: ValueTable.GetInt(63511) != 0;
		}

		public override void OnExit()
		{
			// Returning early skips the visibility reset and the scale pulse, so _worldImage keeps
			// its current scale while a sprite blinks.
			if (_variant == ValueTable.GetInt(63515))
			{
				if (PlayerController.Instance.ExplosionCounter == 0)
				{
					FlashRestartImage();
					return;
				}
			}
			if (_variant == ValueTable.GetInt(63519))
			{
				// The player's clip count and the weapon's ammunition at their table indices must
				// both be zero before the exit sprite blinks. If either is nonzero, control falls
				// through.
				if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(63523)] == 0)
				{
					if (LevelManager.Instance.Weapons.CurrentAmmunition[ValueTable.GetInt(63527)] == 0)
					{
						FlashExitImage();
						return;
					}
				}
			}

			// Guarded on visibility so that _startTime is not reset on every call while both
			// sprites are hidden. While a sprite is visible, this applies the table's visibility
			// flags and sets _worldImage's selection.
			if (_restartImage.renderer.enabled || _exitImage.renderer.enabled)
			{
				_startTime = Time.realtimeSinceStartup;
				_restartImage.renderer.enabled = ValueTable.GetInt(63531) != 0;
				_exitImage.renderer.enabled = ValueTable.GetInt(63535) != 0;
				_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63539) == 0;
			}
			ScaleSelectButtonImage();
		}

		public override void OnUpdate()
		{
			// Applied once, as the state machine leaves this state.
			SetPlayersActive(ValueTable.GetInt(63543) != 0);
			ShowSideContainers(ValueTable.GetInt(63547) != 0);
			ShowExitContainer(ValueTable.GetInt(63551) != 0);
			SetLightsEnabled(ValueTable.GetInt(63555) != 0);
			SetLevelSubsystemsEnabled(ValueTable.GetInt(63559) != 0);
			Time.timeScale = ValueTable.GetFloat(63563);
			ShowGuiContainer(ValueTable.GetInt(63567) != 0);
		}

		/// <summary>
		/// Enables or disables each button and leaves _worldImage on the last one found, which later
		/// code relies on.
		/// </summary>
		private void FindStaticImages()
		{
			_worldImage = GameObject.Find(StringTable.Get(19904)).GetComponent<tk2dSprite>();
			// Selected is true when the table value is zero, the reverse of the != 0 flag tests
			// used elsewhere in this class.
			_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63571) == 0;

			_worldImage = GameObject.Find(StringTable.Get(2723)).GetComponent<tk2dSprite>();
			_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63575) == 0;

			_worldImage = GameObject.Find(StringTable.Get(19925)).GetComponent<tk2dSprite>();
			_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63579) == 0;

			_worldImage = GameObject.Find(StringTable.Get(2746)).GetComponent<tk2dSprite>();
			_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63583) == 0;

			var backContainer = GameObject.Find(StringTable.Get(19954)).transform;
			// The start index and step come from the table. The step must be positive or the loop
			// never ends.
			int i = ValueTable.GetInt(63587);
			while (i < backContainer.childCount)
			{
				_worldImage = backContainer.GetChild(i).GetComponent<tk2dSprite>();
				_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63591) == 0;
				i += ValueTable.GetInt(63595);
			}

			// After the loop, one child picked by variant is set again, overriding the loop's
			// value for it. Its table index must be below childCount.
			if (_variant == ValueTable.GetInt(63599))
			{
				_worldImage = backContainer.GetChild(ValueTable.GetInt(63603)).GetComponent<tk2dSprite>();
				_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63607) == 0;
			}
			else
			{
				_worldImage = backContainer.GetChild(ValueTable.GetInt(63611)).GetComponent<tk2dSprite>();
				_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63615) == 0;
			}

			_worldImage = GameObject.Find(StringTable.Get(19977)).GetComponent<tk2dSprite>();
			_worldImage.GetComponent<Button>().Selected = ValueTable.GetInt(63619) == 0;
		}

		private void ScaleSelectButtonImage()
		{
			// Scale is the table base plus a PingPong term. For instance, with a rate of 2 and a
			// length of 0.5, 0.4 s after _startTime gives PingPong(0.8, 0.5) = 0.2, so the sprite
			// sits 0.2 above base and then shrinks back.
			_worldImage.scale = Vector3.one * (ValueTable.GetFloat(63623) + Mathf.PingPong((Time.realtimeSinceStartup - _startTime)
				* ValueTable.GetFloat(63627), ValueTable.GetFloat(63631)));
		}

		private void FlashRestartImage()
		{
			var color = _restartImage.color;
			// Alpha rises from 0 to the table length and falls back, repeating at the table rate,
			// so the sprite blinks while the check holds.
			color.a = Mathf.PingPong((Time.realtimeSinceStartup - _startTime) 
				* ValueTable.GetFloat(63635), ValueTable.GetFloat(63639));
			_restartImage.color = color;
		}

		private void FlashExitImage()
		{
			var color = _exitImage.color;
			color.a = Mathf.PingPong((Time.realtimeSinceStartup - _startTime) 
				* ValueTable.GetFloat(63643), ValueTable.GetFloat(63647));
			_exitImage.color = color;
		}
    }
}
