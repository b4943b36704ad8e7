/*
 * Runs the revive screen as a chain of coroutines. ShowEffect resets the flags and starts
 * SpendRevive, which hands off through ShowReviveStatus and ClearStatus to ShowYellowOverHealth;
 * that either starts the ResetCharge loop, which moves the charge meter one ChargeStep at a time,
 * or turns on blinking. While blinking, Action passes paddle presses to OnPaddlePressed, which
 * stores a press time per paddle and, once both presses fall inside GameTuning.PaddleSyncWindow,
 * runs Charge and Shock to revive the player and change the game state. Update polls _isBlinking
 * every frame to drive the glow fades. These coroutines share _chargePosition, _chargeIsRising,
 * _isBlinking and _isSequenceDone.
 */
using System.Collections;
using Gameplay;
using UnityEngine;

public partial class DefibrillatorGUIController : AnimatedTextBase
{
	/// <summary>
	/// Cached in Start from LevelManager.Instance.PlayerHealth; only Shock uses it, while the
	/// revive counters are read through LevelManager directly.
	/// </summary>
	private PlayerLife                 _playerLifeRef;

	private tk2dSprite                 _paddle1;
	private tk2dSprite                 _paddle1Glow;

	private tk2dSprite                 _readyLight;
	private tk2dSprite                 _paddle2;
	private tk2dSprite                 _paddle2Glow;

	private tk2dSprite                 _gameOverHighlight;

	/// <summary>
	/// One dot per revive slot, indexed by revive count: SpendRevive fades the dots beyond the
	/// current count, and the revive being spent has its dot shrunk by ShrinkDot.
	/// </summary>
	private tk2dSprite[]                _gameOverECGDotClones;

	private ECGAnimation               _ecgAnimation;
	private tk2dTextMesh               _healthTextMesh;
	private tk2dTextMesh               _revivesTextMesh;
	private GameObject                 _chargeMeterObj;
	/// <summary>
	/// Meter position, not an array index; ChargeStep moves it by a table step, Charge flashes
	/// entries up to it and ReviveHealth turns it into health.
	/// </summary>
	private int                        _chargePosition                 = 0;

	/// <summary>
	/// Read by Update for the glow fades, by Action to decide whether a press counts, and by
	/// ResetCharge to choose the wait between steps.
	/// </summary>
	private bool                       _isBlinking;
	/// <summary>
	/// Direction of the meter; ChargeStep flips it at the end positions, and ReviveHealth and
	/// Charge rebase the position differently for each direction.
	/// </summary>
	private bool                       _chargeIsRising;

	private tk2dSprite[]        		_chargeMeterEntries;

	private FXPlayer                    _FXPlayerRef,_FXChargeMeter;

	/// <summary>
	/// Last press time per paddle, written in OnPaddlePressed; ShowYellowOverHealth reseeds two
	/// slots, so until both paddles are pressed again the comparison uses those seeds rather than
	/// older press times.
	/// </summary>
	private float[]                    _realtimeTimestamps;

	// the top of the leftovers object
	private Transform                  _leftovers;

	/// <summary>
	/// Set by ShowEffect and OnPaddlePressed; within this class it is only read through IsArmed.
	/// </summary>
	private bool _isArmed;

	/// <summary>
	/// While it is set, Action ignores input, and ResetCharge stops looping after the step in
	/// progress.
	/// </summary>
	private bool _isSequenceDone;

	// default
	public DefibrillatorGUIController()
	{
		// Array sizes come from the value table. Start and SpendRevive assume the scene holds
		// that many matching children.
		_gameOverECGDotClones   = new tk2dSprite[ValueTable.GetInt(1072)];
		// Only the starting value; ShowEffect, ResetCharge and ChargeStep all overwrite it.
		_chargeIsRising    = ValueTable.GetInt(1076) != 0;
		_realtimeTimestamps     = new float[ValueTable.GetInt(1080)];
	}

	public bool IsArmed
	{
		get
		{
			return _isArmed;
		}
		set
		{
			_isArmed = value;
		}
	}

	public bool IsSequenceDone
	{
		get
		{
			return _isSequenceDone;
		}
	}

	// Use this for initialization
	private void Start()
	{
		// FindChild returns null when no child has the name, so a missing child throws here at
		// startup instead of later in a coroutine.
		_paddle1        = transform.FindChild(StringTable.Get(552)).GetComponent<tk2dSprite>();
		_paddle1Glow    = _paddle1.transform.FindChild(StringTable.Get(573)).GetComponent<tk2dSprite>();
		_paddle2        = transform.FindChild(StringTable.Get(598)).GetComponent<tk2dSprite>();
		_paddle2Glow    = _paddle2.transform.FindChild(StringTable.Get(621)).GetComponent<tk2dSprite>();
		_readyLight     = transform.FindChild(StringTable.Get(648)).GetComponent<tk2dSprite>();
		_gameOverHighlight = transform.FindChild(StringTable.Get(661)).GetComponent<tk2dSprite>();
		_leftovers      = transform.FindChild(StringTable.Get(672));

		// get references to the defibrillator ECG clones
		for(int i = ValueTable.GetInt(652); i < _gameOverECGDotClones.Length; i += ValueTable.GetInt(660))
		{
			// Each clone's name is built from its index plus a table offset, so the array index
			// and the number in the name can differ.
			_gameOverECGDotClones[i] = _leftovers.FindChild(string.Format(StringTable.Get(689), i + ValueTable.GetInt(656))).GetComponent<tk2dSprite>();
		}

		_ecgAnimation   = transform.FindChild(StringTable.Get(712)).GetComponent<ECGAnimation>();
		// The health text is looked up beneath the same child that holds the ECG animation.
		_healthTextMesh = transform.FindChild(StringTable.Get(712)).transform.FindChild(StringTable.Get(719)).GetComponent<tk2dTextMesh>();
		_revivesTextMesh = transform.FindChild(StringTable.Get(1)).GetComponent<tk2dTextMesh>();
		_chargeMeterObj = transform.FindChild(StringTable.Get(746)).gameObject;
		_FXChargeMeter = _chargeMeterObj.GetComponent<FXPlayer>();

		// Each entry is stored at the loop counter minus an offset, and SetChargeMeterEntryAlpha
		// subtracts its own offset, so callers pass meter positions rather than array indices.
		_chargeMeterEntries = new tk2dSprite[ValueTable.GetInt(664)];
		for(int i = ValueTable.GetInt(668); i < _chargeMeterEntries.Length + ValueTable.GetInt(692); i += ValueTable.GetInt(688))
		{
			// Positions below the threshold and those from it upward use two different name
			// prefixes.
			if (i < ValueTable.GetInt(672))
			{
				_chargeMeterEntries[i - ValueTable.GetInt(676)] = _chargeMeterObj.transform.FindChild(StringTable.Get(763) + i).gameObject.GetComponent<tk2dSprite>();
			}
			else
			{
				_chargeMeterEntries[i - ValueTable.GetInt(680)] = _chargeMeterObj.transform.FindChild(StringTable.Get(782) + i).gameObject.GetComponent<tk2dSprite>();
			}
			// Every entry starts at the same alpha, so the meter begins with no step lit.
			SetChargeMeterEntryAlpha(i, ValueTable.GetFloat(684));
		}

		_FXPlayerRef = GetComponent<FXPlayer>();
		// Read here rather than in the field setup, since LevelManager.Instance must already
		// exist.
		_playerLifeRef = LevelManager.Instance.PlayerHealth;
	}

	// Update is called once per frame
	private void Update()
	{
		// The alpha checks use exact equality, so a new fade starts only after a finished fade has
		// left the alpha at exactly one of the listed values; while a fade is running, neither
		// branch fires.
		if (_isBlinking)
		{
			if (_readyLight.color.a == ValueTable.GetFloat(696))
			{
				StartCoroutine(Tweener.FadeTo(_readyLight.gameObject, ValueTable.GetFloat(700), ValueTable.GetFloat(704), (EaseType)ValueTable.GetInt(708), ValueTable.GetFloat(712), ValueTable.GetInt(716) != 0));
			}
			else if (_readyLight.color.a == ValueTable.GetFloat(720))
			{
				StartCoroutine(Tweener.FadeTo(_readyLight.gameObject, ValueTable.GetFloat(724), ValueTable.GetFloat(728), (EaseType)ValueTable.GetInt(732), ValueTable.GetFloat(736), ValueTable.GetInt(740) != 0));
			}

			// Only paddle 1's glow is tested, and both glows are faded together, so paddle 2's
			// glow just follows paddle 1.
			if (_paddle1Glow.color.a == ValueTable.GetFloat(744))
			{
				StartCoroutine(Tweener.FadeTo(_paddle1Glow.gameObject, ValueTable.GetFloat(748), ValueTable.GetFloat(752), (EaseType)ValueTable.GetInt(756), ValueTable.GetFloat(760), ValueTable.GetInt(764) != 0));
				StartCoroutine(Tweener.FadeTo(_paddle2Glow.gameObject, ValueTable.GetFloat(768), ValueTable.GetFloat(772), (EaseType)ValueTable.GetInt(776), ValueTable.GetFloat(780), ValueTable.GetInt(784) != 0));
			}
			else if (_paddle1Glow.color.a == ValueTable.GetFloat(788))
			{
				StartCoroutine(Tweener.FadeTo(_paddle1Glow.gameObject, ValueTable.GetFloat(792), ValueTable.GetFloat(796), (EaseType)ValueTable.GetInt(800), ValueTable.GetFloat(804), ValueTable.GetInt(808) != 0));
				StartCoroutine(Tweener.FadeTo(_paddle2Glow.gameObject, ValueTable.GetFloat(812), ValueTable.GetFloat(816), (EaseType)ValueTable.GetInt(820), ValueTable.GetFloat(824), ValueTable.GetInt(828) != 0));
			}
		}
		else
		{
			// Leaving blink mode fades both glows and the ready light once, as soon as paddle 1's
			// glow leaves its resting alpha.
			if (_paddle1Glow.color.a != ValueTable.GetFloat(832))
			{
				StartCoroutine(Tweener.FadeTo(_paddle1Glow.gameObject, ValueTable.GetFloat(836), ValueTable.GetFloat(840), (EaseType)ValueTable.GetInt(844), ValueTable.GetFloat(848), ValueTable.GetInt(852) != 0));
				StartCoroutine(Tweener.FadeTo(_paddle2Glow.gameObject, ValueTable.GetFloat(856), ValueTable.GetFloat(860), (EaseType)ValueTable.GetInt(864), ValueTable.GetFloat(868), ValueTable.GetInt(872) != 0));
				StartCoroutine(Tweener.FadeTo(_readyLight.gameObject, ValueTable.GetFloat(876), ValueTable.GetFloat(880), (EaseType)ValueTable.GetInt(884), ValueTable.GetFloat(888), ValueTable.GetInt(892) != 0));
			}
		}
	}

	/// <summary>
	/// Entry sequence: it hides the dots beyond the current revive count, spends one revive, and
	/// shrinks the dot for the revive just used. ShowReviveStatus then continues the chain.
	/// </summary>
	private IEnumerator SpendRevive()
	{
		// Read before the decrement below, so it holds the count before spending; it picks which
		// dots fade and which dot shrinks.
		uint stepLimit = LevelManager.Instance.PlayerHealth.Defibrillators;

		_gameOverHighlight.gameObject.SetActive(ValueTable.GetInt(71330) != 0);
		_leftovers.gameObject.SetActive(ValueTable.GetInt(71334) != 0);

		for (int i = ValueTable.GetInt(71338); i < _gameOverECGDotClones.Length; i += ValueTable.GetInt(71350))
		{
			_gameOverECGDotClones[i].gameObject.SetActive(ValueTable.GetInt(71342) != 0);

			// If the offset were 1 and stepLimit were 3, dots at index 3 and up would fade, and
			// index 2 is the one later shrunk when the shrink offset is also 1.
			if (i + ValueTable.GetInt(71346) > stepLimit)
			{
				FadeDot(_gameOverECGDotClones[i]);
			}
		}

		LevelManager.Instance.PlayerHealth.Defibrillators -= (uint)ValueTable.GetInt(71354);
		LevelManager.Instance.PlayerHealth.DefibrillatorsUsed += (uint)ValueTable.GetInt(71358);

		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71362), ValueTable.GetInt(71366) != 0));
		// The yield waits for the whole shrink tween before the status step starts.
		yield return StartCoroutine(ShrinkDot(_gameOverECGDotClones[(int)stepLimit - ValueTable.GetInt(71374)].gameObject));

		// Started without yield, so SpendRevive ends here and the next step runs as its own
		// coroutine.
		StartCoroutine(ShowReviveStatus());
	}

	private IEnumerator ShowReviveStatus()
	{
		_revivesTextMesh.gameObject.SetActive(ValueTable.GetInt(71402) != 0);
		Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(21965));

		// The health readout shows a random number from a table range; maxChars is set to the text
		// length so that Commit lays out every character.
		_healthTextMesh.text = Localizer.RandomUtil.Range(ValueTable.GetInt(71406), ValueTable.GetInt(71410)).ToString();
		_healthTextMesh.maxChars = _healthTextMesh.text.Length;
		_healthTextMesh.Commit();

		_ecgAnimation.gameObject.SetActive(ValueTable.GetInt(71414) != 0);
		_ecgAnimation.SetGray();

		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71418), ValueTable.GetInt(71422) != 0));

		// Like the other steps, it hands off to the next coroutine instead of waiting for it.
		StartCoroutine(ClearStatus());
	}

	private IEnumerator ClearStatus()
	{
		Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(21992));
		_healthTextMesh.text = StringTable.Get(1500);
		_healthTextMesh.Commit();

		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71450), ValueTable.GetInt(71454) != 0));

		StartCoroutine(ShowYellowOverHealth());
	}

	private IEnumerator ShowYellowOverHealth()
	{
		// While the meter is rising, this starts the charge loop and resets the ready light and
		// press times; ChargeStep also calls it when the falling meter reaches a set position, and
		// then only the text and blink flag change.
		if (_chargeIsRising)
		{
			Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(22011));
			// Runs alongside this coroutine, which itself returns after one frame.
			StartCoroutine(ResetCharge());
			_readyLight.gameObject.SetActive(ValueTable.GetInt(71482) != 0);
			_realtimeTimestamps[ValueTable.GetInt(71486)] = ValueTable.GetFloat(71490);
			_realtimeTimestamps[ValueTable.GetInt(71494)] = ValueTable.GetFloat(71498);
		}
		else
		{
			Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(22036));
			_isBlinking = ValueTable.GetInt(71502) != 0;
		}

		yield return null;
	}

	private IEnumerator HideTimer()
	{
		Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(22065));

		yield return null;
	}

	private IEnumerator Shock()
	{
		// The health readout is randomised again before the real value is computed.
		_healthTextMesh.text = Localizer.RandomUtil.Range(ValueTable.GetInt(71554), ValueTable.GetInt(71558)).ToString();
		_healthTextMesh.maxChars = _healthTextMesh.text.Length;
		_healthTextMesh.Commit();

		// Called before the first yield, and OnPaddlePressed starts Shock at once, so this reads
		// _chargePosition as it stood at the moment of the synced press.
		int energyValue = ReviveHealth();
		_playerLifeRef.Revive(energyValue);

		// The percentage comes from SharePercent of the revive health over max health.
		_revivesTextMesh.text = string.Format(StringTable.Get(22084), Localizer2.Instance.GetLocalizedString(StringTable.Get(22105)), SharePercent(energyValue, LevelManager.Instance.PlayerHealth.MaxHealth));
		_revivesTextMesh.maxChars = _revivesTextMesh.text.Length;
		_revivesTextMesh.Commit();

		// Charge splits this same ShockDelay into its per-flash waits, so the flashing runs during
		// this pause.
		yield return StartCoroutine(Tweener.WaitFor(GameTuning.ShockDelay, ValueTable.GetInt(71562) != 0));

		_paddle1.GetComponent<Button>().Selected = ValueTable.GetInt(71570) == 0;
		_paddle2.GetComponent<Button>().Selected = ValueTable.GetInt(71574) == 0;

		// Leaves the page and changes the game state the same way ChargeStep does when the revives
		// run out.
		PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(71578);
		PageNavigator.Instance.Pop();
		LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(71582));
	}

	private IEnumerator Charge()
	{
		int targetStep;
		// A falling meter, unless it is at the given position, flashes up to one step below the
		// position; otherwise the flash goes up to the position itself.
		if (!_chargeIsRising && _chargePosition != ValueTable.GetInt(71606))
		{
			targetStep = _chargePosition - ValueTable.GetInt(71610);
		}
		else
		{
			targetStep = _chargePosition;
		}

		StartCoroutine(Tweener.ScaleTo(_revivesTextMesh.gameObject, Vector3.one * ValueTable.GetFloat(71614), ValueTable.GetFloat(71618), (EaseType)ValueTable.GetInt(71622), ValueTable.GetFloat(71626), ValueTable.GetInt(71630) != 0));

		for (int stepCounter = ValueTable.GetInt(71634); stepCounter < ValueTable.GetInt(71686); stepCounter += ValueTable.GetInt(71682))
		{
			for (int stepIndex = ValueTable.GetInt(71638); stepIndex <= targetStep; stepIndex += ValueTable.GetInt(71654))
			{
				// The parity test alternates the two alphas: if the modulus were 2, even passes
				// would use the first alpha and odd passes the second, so the lit entries blink.
				SetChargeMeterEntryAlpha(stepIndex, stepCounter % ValueTable.GetInt(71642) == 0 ? ValueTable.GetFloat(71646) : ValueTable.GetFloat(71650));
			}

			SetRevivesTextAlpha(stepCounter % ValueTable.GetInt(71658) == 0 ? ValueTable.GetFloat(71662) : ValueTable.GetFloat(71666));

			yield return StartCoroutine(Tweener.WaitFor(GameTuning.ShockDelay / ValueTable.GetFloat(71670), ValueTable.GetInt(71674) != 0));
		}

		yield return null;
	}

	private IEnumerator ResetCharge()
	{
		// Resets position, direction and blinking before the loop; _isSequenceDone is checked only
		// between steps, so a step in progress always finishes.
		_chargePosition = ValueTable.GetInt(71714);
		_chargeIsRising = ValueTable.GetInt(71718) != 0;
		_isBlinking = ValueTable.GetInt(71722) != 0;

		while (!_isSequenceDone)
		{
			yield return StartCoroutine(ChargeStep());

			if (_chargeIsRising)
			{
				yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71730), ValueTable.GetInt(71734) != 0));
			}
			else
			{
				// While falling, the wait depends on whether blinking is on, which changes the
				// pace of the meter while presses count.
				yield return StartCoroutine(Tweener.WaitFor(_isBlinking ? ValueTable.GetFloat(71742) : ValueTable.GetFloat(71746), ValueTable.GetInt(71750) != 0));
			}
		}

		yield return null;
	}

	/// <summary>
	/// Moves the meter one step in the current direction and reacts to fixed positions; some
	/// branches yield, which stalls ResetCharge until they finish.
	/// </summary>
	private IEnumerator ChargeStep()
	{
		if (_chargeIsRising)
		{
			_chargePosition += ValueTable.GetInt(71782);
			SetChargeMeterEntryAlpha(_chargePosition, ValueTable.GetFloat(71786));

			// In the rising branch, three positions trigger three cues: the charge effect and
			// text, then blink mode with the timer text hidden, then the top, where the direction
			// flips.
			if (_chargePosition == ValueTable.GetInt(71790))
			{
				_FXChargeMeter.Play(StringTable.Get(22126));
				Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(22011));
			}
			else if (_chargePosition == ValueTable.GetInt(71794))
			{
				_isBlinking = ValueTable.GetInt(71798) != 0;
				_FXPlayerRef.Play(StringTable.Get(22151));
				StartCoroutine(HideTimer());
			}
			else if (_chargePosition == ValueTable.GetInt(71802))
			{
				// At the top the direction flips, then the entry's alpha is changed between two
				// waits before the meter starts falling.
				_chargeIsRising = ValueTable.GetInt(71806) != 0;
				yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71810), ValueTable.GetInt(71814) != 0));

				SetChargeMeterEntryAlpha(_chargePosition, ValueTable.GetFloat(71822));
				yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71826), ValueTable.GetInt(71830) != 0));
			}
		}
		else
		{
			_chargePosition -= ValueTable.GetInt(71838);
			SetChargeMeterEntryAlpha(_chargePosition, ValueTable.GetFloat(71842));

			// While falling, one position restarts ShowYellowOverHealth; since _chargeIsRising is
			// false here, that only updates the text and the blink flag.
			if (_chargePosition == ValueTable.GetInt(71846))
			{
				_isBlinking = ValueTable.GetInt(71850) != 0;
				StartCoroutine(ShowYellowOverHealth());
			}
			else if (_chargePosition == ValueTable.GetInt(71854))
			{
				// At the bottom the meter turns round and one more revive is spent, because the
				// presses never lined up in time.
				_chargeIsRising = ValueTable.GetInt(71858) != 0;
				LevelManager.Instance.PlayerHealth.Defibrillators -= (uint)ValueTable.GetInt(71862);
				LevelManager.Instance.PlayerHealth.DefibrillatorsUsed += (uint)ValueTable.GetInt(71866);

				// Defibrillators is cast to int before the offset is added, so the zero test runs
				// in signed arithmetic.
				if ((int)LevelManager.Instance.PlayerHealth.Defibrillators + ValueTable.GetInt(71870) == 0)
				{
					PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(71874);
					PageNavigator.Instance.Pop();
					LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(71878));
				}
				else
				{
					_FXChargeMeter.Play(StringTable.Get(22126));
					Localizer2.Instance.ApplyText(_revivesTextMesh, StringTable.Get(22011));
					// Indexes by the count after the decrement, whereas SpendRevive indexes by the
					// count before it minus an offset.
					StartCoroutine(ShrinkDot(_gameOverECGDotClones[LevelManager.Instance.PlayerHealth.Defibrillators].gameObject));
					yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71882), ValueTable.GetInt(71886) != 0));

					SetChargeMeterEntryAlpha(_chargePosition, ValueTable.GetFloat(71894));
					yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(71898), ValueTable.GetInt(71902) != 0));
				}
			}
		}

		yield return null;
	}

	private void SetChargeMeterEntryAlpha(int index, float alpha)
	{
		// Color is a struct, so it is copied, changed and assigned back; changing the returned
		// copy alone would not reach the sprite.
		Color color = _chargeMeterEntries[index - ValueTable.GetInt(896)].color;
		color.a = alpha;
		_chargeMeterEntries[index - ValueTable.GetInt(900)].color = color;
	}

	private void SetRevivesTextAlpha(float alpha)
	{
		Color color = _revivesTextMesh.color;
		color.a = alpha;
		_revivesTextMesh.color = color;
		// Commit rebuilds the text mesh so that the new colour shows.
		_revivesTextMesh.Commit();
	}

	public override void ShowEffect()
	{
		// Order matters: flags are reset before SpendRevive starts, and SpendRevive runs up to its
		// first yield at once, so dots are faded and a revive is spent before the zoom and text
		// alpha below are set.
		base.ShowEffect();

		_isArmed = ValueTable.GetInt(904) != 0;
		_isSequenceDone = ValueTable.GetInt(908) != 0;
		_chargeIsRising = ValueTable.GetInt(912) != 0;

		ResetState();

		_paddle1.gameObject.SetActive(ValueTable.GetInt(916) != 0);
		_paddle2.gameObject.SetActive(ValueTable.GetInt(920) != 0);
		_chargeMeterObj.SetActive(ValueTable.GetInt(924) != 0);

		StartCoroutine(SpendRevive());

		PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(928);
		SetRevivesTextAlpha(ValueTable.GetFloat(932));
	}

	/// <summary>
	/// Ignores every action once the sequence is done, which keeps repeated presses from starting a
	/// second Charge or Shock.
	/// </summary>
	public override void Action(string name)
	{
		if (_isSequenceDone)
		{
			return;
		}

		// The two action names map to two button ids; a press outside blink mode only shakes a
		// paddle, and the press is not recorded.
		if (name == StringTable.Get(799))
		{
			if (_isBlinking)
			{
				OnPaddlePressed((ButtonId)ValueTable.GetInt(952));
			}
			else
			{
				StartCoroutine(ShakePaddle(_paddle2));
			}
		}
		else if (name == StringTable.Get(834))
		{
			if (_isBlinking)
			{
				OnPaddlePressed((ButtonId)ValueTable.GetInt(956));
			}
			else
			{
				StartCoroutine(ShakePaddle(_paddle1));
			}
		}
	}

	private void OnPaddlePressed(ButtonId button)
	{
		// The button id is rebased and divided into a slot index: if the ids were 4 and 8, with an
		// offset of 4 and a divisor of 4, they would fill slots 0 and 1.
		_realtimeTimestamps[((int)button - ValueTable.GetInt(988)) / ValueTable.GetInt(992)] = Time.realtimeSinceStartup;

		// A sync needs both stored times within the window; a slot still holding its seed from
		// ShowYellowOverHealth can fail or pass this test depending on the seed values.
		if (Mathf.Abs(_realtimeTimestamps[ValueTable.GetInt(996)] - _realtimeTimestamps[ValueTable.GetInt(1000)]) < GameTuning.PaddleSyncWindow)
		{
			// Set first, so the Action calls that follow return early and ResetCharge exits after
			// its current step.
			_isSequenceDone = ValueTable.GetInt(1004) != 0;
			StartCoroutine(Charge());
			_isBlinking = ValueTable.GetInt(1008) != 0;
			_FXChargeMeter.Stop();
			_paddle1.GetComponent<Button>().Selected = ValueTable.GetInt(1012) == 0;
			_paddle2.GetComponent<Button>().Selected = ValueTable.GetInt(1016) == 0;
			_FXPlayerRef.Play(StringTable.Get(867));
			_isArmed = ValueTable.GetInt(1020) != 0;
			StartCoroutine(Shock());
		}
	}

	/// <summary>
	/// Turns the charge position in _chargePosition into revive health. The position is rebased
	/// by a different offset depending on the charge direction, then scaled into a percentage. That
	/// percentage is applied to a max health value, which is itself first scaled by the weapon slot
	/// value, both through PercentOf.
	/// </summary>
	private int ReviveHealth()
	{
		int health = ValueTable.GetInt(1024);
		int toDisplay = ValueTable.GetInt(1028);
		int maxHealth = ValueTable.GetInt(1032);

		// One specific position maps straight to a table percentage instead of a rebased score.
		if (_chargePosition == ValueTable.GetInt(1036))
		{
			toDisplay = ValueTable.GetInt(1040);
		}
		else
		{
			int score;

			if (_chargeIsRising)
			{
				score = _chargePosition - ValueTable.GetInt(1044);
			}
			else
			{
				score = _chargePosition - ValueTable.GetInt(1048);
			}

			// Here score times the factor acts as a percentage for PercentOf. For example, if the
			// factor were 10, a rebased score of 7 would give 70, and with a max of 200 that is
			// 200 * 70 / 100 = 140.
			toDisplay = score * ValueTable.GetInt(1052);
		}

		// The weapon slot is chosen through a named counter on the player controller.
		maxHealth = PercentOf(LevelManager.Instance.PlayerHealth.MaxHealth, PlayerController.Instance.WeaponSlots[PlayerController.Instance.GetNamedCounter(StringTable.Get(890))]);
		health = PercentOf(maxHealth, toDisplay);

		return health;
	}

	private void FadeDot(tk2dSprite sprite)
	{
		Color color = sprite.color;
		// Only the alpha changes; the dot stays active and keeps its scale.
		color.a = ValueTable.GetFloat(1056);
		sprite.color = color;
	}

	private float PercentOf(float value, float percent)
	{
		return (value * percent) / ValueTable.GetFloat(1060);
	}

	private int PercentOf(int value, int percent)
	{
		// Integer division truncates: with a divisor of 100, 150 and 33 give 4950 / 100 = 49.
		return (value * percent) / ValueTable.GetInt(1064);
	}

	private int SharePercent(int value, int total)
	{
		// The division is done in integers before FloorToInt, so the result is already truncated,
		// and a total of zero throws DivideByZeroException; with a factor of 100, 140 of 200 gives
		// 70.
		return Mathf.FloorToInt((value * ValueTable.GetInt(1068)) / total);
	}

	private IEnumerator ShrinkDot(GameObject target)
	{
		_FXPlayerRef.Play(StringTable.Get(22174));

		// The scale target is relative to the current scale, and the fade starts only after the
		// scale tween ends, because each step is yielded.
		yield return StartCoroutine(Tweener.ScaleTo(target, target.transform.localScale * ValueTable.GetFloat(71934), ValueTable.GetFloat(71938), (EaseType)ValueTable.GetInt(71942), ValueTable.GetFloat(71946), ValueTable.GetInt(71950) != 0));
		yield return StartCoroutine(Tweener.FadeTo(target, ValueTable.GetFloat(71958), ValueTable.GetFloat(71962), (EaseType)ValueTable.GetInt(71966), ValueTable.GetFloat(71970), ValueTable.GetInt(71974) != 0));
	}

	private IEnumerator ShakePaddle(tk2dSprite button)
	{
		// Every shake offset is measured from this saved position, so the alternating moves do not
		// drift.
		Vector3 oldPos = button.transform.position;

		Color oldColor = button.color;

		button.color = Color.red;

		button.GetComponent<Button>().Selected = ValueTable.GetInt(72002) == 0;

		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72006) != 0, oldPos + (Vector3.right * ValueTable.GetFloat(72010)), ValueTable.GetFloat(72014), (EaseType)ValueTable.GetInt(72018), ValueTable.GetFloat(72022), ValueTable.GetInt(72026) != 0));
		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72034) != 0, oldPos + (Vector3.left * ValueTable.GetFloat(72038)), ValueTable.GetFloat(72042), (EaseType)ValueTable.GetInt(72046), ValueTable.GetFloat(72050), ValueTable.GetInt(72054) != 0));
		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72062) != 0, oldPos + (Vector3.right * ValueTable.GetFloat(72066)), ValueTable.GetFloat(72070), (EaseType)ValueTable.GetInt(72074), ValueTable.GetFloat(72078), ValueTable.GetInt(72082) != 0));
		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72090) != 0, oldPos + (Vector3.left * ValueTable.GetFloat(72094)), ValueTable.GetFloat(72098), (EaseType)ValueTable.GetInt(72102), ValueTable.GetFloat(72106), ValueTable.GetInt(72110) != 0));
		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72118) != 0, oldPos + (Vector3.right * ValueTable.GetFloat(72122)), ValueTable.GetFloat(72126), (EaseType)ValueTable.GetInt(72130), ValueTable.GetFloat(72134), ValueTable.GetInt(72138) != 0));
		yield return StartCoroutine(Tweener.MoveTo(button.gameObject, ValueTable.GetInt(72146) != 0, oldPos + (Vector3.left * ValueTable.GetFloat(72150)), ValueTable.GetFloat(72154), (EaseType)ValueTable.GetInt(72158), ValueTable.GetFloat(72162), ValueTable.GetInt(72166) != 0));

		// Selection, colour and position are put back at the end, so a refused press leaves the
		// paddle as it was.
		button.GetComponent<Button>().Selected = ValueTable.GetInt(72174) == 0;

		button.color = oldColor;

		button.transform.position = oldPos;
	}
}
