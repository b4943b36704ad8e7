/*
 * Drives the main menu scene. Awake and Start look up scene objects by names from StringTable and
 * hide the dialog controllers. Start then picks either a welcome fade-in or the logo sequence,
 * depending on the previous scene. Button presses arrive as strings in Action, which maps them
 * through a lazily built index table to scene loads, panel toggles, pushed pages and saved
 * settings. The options and online button groups slide in and out through coroutines that raise an
 * input lock level while they animate. Starting a game or the tutorial fades the press-any-key
 * panel before another scene or the logo sequence takes over. Action and the coroutines rely on
 * fields that Start fills in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public partial class MainMenuSceneLogic : GUIManager
{
	/// <summary>
	/// Found in Awake, so Start and WelcomeCoroutine can use it. Its active state is set from
	/// ValueTable in Start and at the end of TutorialCoroutine.
	/// </summary>
	private GameObject _logoGo;
	/// <summary>
	/// Found in Awake and registered with PageNavigator as the zoom root before any page is shown.
	/// </summary>
	private GameObject _menuRootGo;

	private WelcomeBackGUIController _welcomeBackGuiController;
	private InsertNameGUIController _insertNameGuiController;
	private LanguageGUIController _langGuiController;

	/// <summary>
	/// Hidden in Start; nothing in this part of the class shows it again.
	/// </summary>
	private NewsMessage _newsMessage;

	private TutorialGUIController _tutorialGUIController;

	/// <summary>
	/// Overlay that TitleCoroutine and TutorialCoroutine activate and fade with Tweener.FadeTo; its
	/// sprite alpha is reset through SetAlpha before each fade.
	/// </summary>
	private GameObject _pressAnyKeyPanelGameObject;
	private tk2dSprite _pressAnyKeyPanelSprite;

	private GameObject _exitMessageGo;

	/// <summary>
	/// Holds the ExitMessage component, typed as MenuItem so PageNavigator.Show can take it when
	/// Update sees the exit key.
	/// </summary>
	private MenuItem _exitMessage;

	/// <summary>
	/// Holds the InternetConnectionMessage component, shown by Action cases 6 and 7 when the device
	/// reports no network reachability.
	/// </summary>
	private MenuItem _connectivityMessage;

	private tk2dTextMesh _latestVersionTextMesh;
	private tk2dTextMesh _restoreSubtitleTextMesh;
	private tk2dTextMesh _welcomeBackTextMesh;

	private tk2dSprite _titleSprite;
	private tk2dTextMesh _pressAnyKeyTextMesh;

	private GameObject _optionsGo;
	private GameObject _languageButtonGo;
	private GameObject _soundButtonGo;
	private GameObject _vibrateButtonGo;

	/// <summary>
	/// Tracks whether the options buttons are out; Action case 4 reads it to choose
	/// ShowOptionsCoroutine or HideOptionsCoroutine and then updates it. Case 10 sets it directly.
	/// </summary>
	private bool _optionsOpen;
	private GameObject _onlineGo;
	private GameObject _onlineFirstButtonGo;
	private GameObject _onlineSecondButtonGo;

	/// <summary>
	/// Same role as _optionsOpen for the two online buttons, updated by cases 5, 6 and 7.
	/// </summary>
	private bool _onlineOpen;
	/// <summary>
	/// Sprite collection taken from the language button in SetupOptionsButtons. Every sprite name
	/// looked up for the language, sound and vibrate buttons is resolved in this one collection.
	/// </summary>
	private tk2dSpriteCollectionData _optionsPanelCollectionData;

	private tk2dSprite _nameBadgeSprite;
	/// <summary>
	/// Set by NameBadgeCoroutine; RefreshLayout repositions the badge only while it is set.
	/// </summary>
	private bool _nameBadgeShown;

	/// <summary>
	/// Static, so it is built on the first Action call and then shared by every instance and every
	/// later load of this scene.
	/// </summary>
	private static Dictionary<string, int> _actionIndices;

	/// <summary>
	/// NameBadgeCoroutine sets the badge to this scale, then tweens it back and forth between this
	/// and _badgeEndScale.
	/// </summary>
	private Vector3 _badgeStartScale = new Vector3(ValueTable.GetFloat(57338), ValueTable.GetFloat(57342), ValueTable.GetFloat(57346));
	private Vector3 _badgeEndScale = new Vector3(ValueTable.GetFloat(57350), ValueTable.GetFloat(57354), ValueTable.GetFloat(57358));

	/// <summary>
	/// Null until Start has run, because the controller is only looked up there.
	/// </summary>
	public InsertNameGUIController InsertNameView
	{
		get
		{
			return this._insertNameGuiController;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// Sets the global time scale from ValueTable so that the menu tweens run on scaled time no
		// matter what value the previous scene left.
		Time.timeScale = ValueTable.GetFloat(57138);

		_logoGo = GameObject.Find(StringTable.Get(16308));
		_menuRootGo = GameObject.Find(StringTable.Get(16325));
		PageNavigator.Instance.SetZoomRoot(_menuRootGo);
		// Logs the loaded level's name as an analytics event on every entry to the scene.
		AnalyticsManager.Instance.LogEvent(Application.loadedLevelName);
	}

	// Use this for initialization
	void Start ()
	{
		// Each GameObject.Find here needs the named object to exist and be active, otherwise
		// GetComponent is called on null and Start stops at that line.
		_titleSprite = GameObject.Find(StringTable.Get(16342)).GetComponent<tk2dSprite>();

		_pressAnyKeyTextMesh = GameObject.Find(StringTable.Get(2223)).GetComponent<tk2dTextMesh>();

		_latestVersionTextMesh = GameObject.Find(StringTable.Get(16365)).GetComponent<tk2dTextMesh>();
		_restoreSubtitleTextMesh = GameObject.Find(StringTable.Get(16392)).GetComponent<tk2dTextMesh>();
		_welcomeBackTextMesh = GameObject.Find(StringTable.Get(16419)).GetComponent<tk2dTextMesh>();

		_tutorialGUIController = GameObject.Find(StringTable.Get(3018)).GetComponent<TutorialGUIController>();
		// Each controller and message is hidden as soon as it is found, so the menu opens with no
		// dialog showing.
		_tutorialGUIController.HideEffect();

		_welcomeBackGuiController = GameObject.Find(StringTable.Get(4669)).GetComponent<WelcomeBackGUIController>();
		_welcomeBackGuiController.HideEffect();

		_insertNameGuiController = GameObject.Find(StringTable.Get(16440)).GetComponent<InsertNameGUIController>();
		_insertNameGuiController.HideEffect();
		_langGuiController = GameObject.Find(StringTable.Get(16473)).GetComponent<LanguageGUIController>();
		_langGuiController.HideEffect();

		_exitMessageGo = GameObject.Find(StringTable.Get(16502)).gameObject;
		_exitMessage = _exitMessageGo.GetComponent<ExitMessage>();
		_exitMessage.HideEffect();

		// Dismiss is called here and again after the connectivity message is hidden, which clears
		// any page PageNavigator still holds from the hiding calls.
		PageNavigator.Instance.Dismiss();

		_newsMessage = GameObject.Find(StringTable.Get(16523)).GetComponent<NewsMessage>();
		_newsMessage.HideEffect();

		_connectivityMessage = GameObject.Find(StringTable.Get(16544)).GetComponent<InternetConnectionMessage>();
		_connectivityMessage.HideEffect();
		PageNavigator.Instance.Dismiss();

		_nameBadgeSprite = GameObject.Find(StringTable.Get(16593)).GetComponent<tk2dSprite>();
		// Whether the badge starts active comes from ValueTable; NameBadgeCoroutine activates it
		// later on its own.
		_nameBadgeSprite.gameObject.SetActive(ValueTable.GetInt(57142) != 0);

		Localizer2.Instance.ApplyText(GameObject.Find(StringTable.Get(2223)).GetComponent<tk2dTextMesh>(), StringTable.Get(16614));

		// StringTable.Get(16639) is also the action key that Action case 1 handles, so the label
		// and the button share one table string. RefreshLayout repeats this choice.
		if (!SaveManager.Instance.BackupExists())
		{
			Localizer2.Instance.ApplyText(_latestVersionTextMesh, StringTable.Get(16639));
		}
		else
		{
			Localizer2.Instance.ApplyText(_latestVersionTextMesh, StringTable.Get(16654));
		}

		Localizer2.Instance.ApplyText(_restoreSubtitleTextMesh, StringTable.Get(16159));
		Localizer2.Instance.ApplyText(_welcomeBackTextMesh, StringTable.Get(2651));

		_pressAnyKeyPanelGameObject = GameObject.Find(StringTable.Get(16671)).gameObject;
		_pressAnyKeyPanelSprite = _pressAnyKeyPanelGameObject.GetComponent<tk2dSprite>();
		// The panel's starting visibility comes from ValueTable; the title and tutorial coroutines
		// later switch it on before fading it.
		_pressAnyKeyPanelGameObject.SetActive(ValueTable.GetInt(57146) != 0);

		// Must run before any Action call, since the options and online cases use the button
		// fields it fills.
		SetupOptionsButtons();

		// Coming back from the scene named by StringTable.Get(16141) activates the menu root and
		// runs the short welcome fade. Any other previous scene activates the logo and plays the
		// full logo sequence.
		if (Preferences.Instance.PreviousScene == StringTable.Get(16141))
		{
			_menuRootGo.SetActive(ValueTable.GetInt(57150) != 0);
			StartCoroutine(WelcomeCoroutine());
		}
		else
		{
			_logoGo.SetActive(ValueTable.GetInt(57154) != 0);
			StartCoroutine(PlayLogoSequence());
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The key code is read from ValueTable each frame. The exit dialog opens only when input
		// is enabled and no page is already on PageNavigator, so repeated presses do not stack it.
		if (Input.GetKeyDown((KeyCode)ValueTable.GetInt(57158)))
		{
			if (IsInputEnabled)
			{
				if (!PageNavigator.Instance.HasCurrentPage)
					PageNavigator.Instance.Show(_exitMessage);
			}
		}
	}

	/// <summary>
	/// Maps a button's action string to one of thirteen cases. Null returns early because
	/// Dictionary.TryGetValue throws on a null key. Unknown strings do nothing.
	/// </summary>
	public override void Action(string action)
	{
		if (action == null)
			return;

		if(_actionIndices == null)
		{
			// Keys must be distinct: the collection initializer adds each key, and a repeated key
			// would throw ArgumentException on the first Action call. Several keys are the same
			// strings used as text keys or scene names elsewhere in this class.
			_actionIndices = new Dictionary<string, int>(){
				{StringTable.Get(1315), 0},
				{StringTable.Get(16639), 1},
				{StringTable.Get(16159), 2},
				{StringTable.Get(2651), 3},
				{StringTable.Get(2708), 4},
				{StringTable.Get(16702), 5},
				{StringTable.Get(16745), 6},
				{StringTable.Get(16766), 7},
				{StringTable.Get(1198), 8},
				{StringTable.Get(3018), 9},
				{StringTable.Get(16791), 10},
				{StringTable.Get(16808), 11},
				{StringTable.Get(3046), 12}
				};
		}

		int value;
		if(_actionIndices.TryGetValue(action, out value))
		{
			switch(value)
			{
			case 0:
				StartCoroutine(TutorialCoroutine());
				break;
			case 1:
				// The choice is made again at press time rather than taken from the label Start
				// chose, so it follows the current backup state.
				if (SaveManager.Instance.BackupExists())
				{
					ContinueFromBackup();
				}
				else
				{
					StartNewGame();
				}
				break;
			case 2:
				Preferences.Instance.LoadScene(StringTable.Get(16159), ValueTable.GetInt(57218) != 0);
				break;
			case 3:
				// Sets the Catalog flags from ValueTable before the scene load, so the next scene
				// reads them on arrival.
				Data.Catalog.IsContinuing = ValueTable.GetInt(57222) != 0;
				Data.Catalog.LevelIndex = ValueTable.GetInt(57226);
				Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(57230) != 0);
				SetFlagOff();
				break;
			case 4:
				if (!_optionsOpen)
				{
					StartCoroutine(ShowOptionsCoroutine());
				}
				else
				{
					StartCoroutine(HideOptionsCoroutine());
				}
				// The flag becomes whether it equals the ValueTable boolean. When that boolean is
				// false this flips it: false becomes true, true becomes false. When the boolean is
				// true, the flag stays as it was.
				_optionsOpen = _optionsOpen == (ValueTable.GetInt(57234) != 0);
				break;
			case 5:
				if (!_onlineOpen)
				{
					StartCoroutine(ShowOnlineCoroutine());
				}
				else
				{
					StartCoroutine(HideOnlineCoroutine());
				}
				_onlineOpen = _onlineOpen == (ValueTable.GetInt(57238) != 0);
				break;
			case 6:
				// With no reachability the connectivity message is shown and the online panel and
				// flag are left untouched. Otherwise the event is logged, the notifier is opened
				// and the panel slides back in.
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					AnalyticsManager.Instance.LogEvent(StringTable.Get(16819));
					AudioPlayer.Notifier.OpenPrimary();
					StartCoroutine(HideOnlineCoroutine());
					_onlineOpen = _onlineOpen == (ValueTable.GetInt(57242) != 0);
				}
				else
				{
					PageNavigator.Instance.Show(_connectivityMessage);
				}
				break;
			case 7:
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					// Logs the action's own string as the event name, while case 6 logs a separate
					// string.
					AnalyticsManager.Instance.LogEvent(StringTable.Get(16766));
					AudioPlayer.Notifier.OpenSecondary();
					StartCoroutine(HideOnlineCoroutine());
					_onlineOpen = _onlineOpen == (ValueTable.GetInt(57246) != 0);
				}
				else
				{
					PageNavigator.Instance.Show(_connectivityMessage);
				}
				break;
			case 8:
				Preferences.Instance.LoadScene(StringTable.Get(1198), ValueTable.GetInt(57250) != 0);
				SetFlagOff();
				break;
			case 9:
				PageNavigator.Instance.Push(_tutorialGUIController);
				break;
			case 10:
				StartCoroutine(HideOptionsCoroutine());
				// Set directly rather than toggled, because this case always hides the options
				// panel before pushing the language page.
				_optionsOpen = ValueTable.GetInt(57254) != 0;
				PageNavigator.Instance.Push(_langGuiController);
				break;
			case 11:
				// Toggles on CheckpointManager.IsPrimaryUnlocked. IsSoundOn is read from that
				// property after TurnSoundOn or TurnSoundOff, so the saved value is whatever state
				// the call left, and SavePrimary writes it.
				if (CheckpointManager.Instance.IsPrimaryUnlocked)
				{
					TurnSoundOff();
				}
				else
				{
					TurnSoundOn();
				}
				SaveManager.Instance.Player.IsSoundOn = CheckpointManager.Instance.IsPrimaryUnlocked;
				SaveManager.Instance.SavePrimary();
				break;
			case 12:
				// Toggles on PlayerController.IsMuted. After the toggle, the device vibrates once
				// as feedback only if IsMuted is then true and SystemInfo.supportsVibration holds.
				// The resulting IsMuted is stored in IsAutoAim and saved.
				if (PlayerController.Instance.IsMuted)
				{
					TurnVibrationOff();
				}
				else
				{
					TurnVibrationOn();
				}
				if (PlayerController.Instance.IsMuted)
				{
					if (SystemInfo.supportsVibration)
					{
						Handheld.Vibrate();
					}
				}
				SaveManager.Instance.Player.IsAutoAim = PlayerController.Instance.IsMuted;
				SaveManager.Instance.SavePrimary();
				break;
			}
		}
	}

	private void StartNewGame()
	{
		// Resets the player state before the title fade, so the next scene starts from a fresh
		// state.
		PlayerController.Instance.ResetState();
		StartCoroutine(TitleCoroutine());
	}

	private void ContinueFromBackup()
	{
		// The backup is loaded into SaveManager first so that PlayerController.LoadSave reads the
		// restored data.
		SaveManager.Instance.LoadBackup();
		PlayerController.Instance.LoadSave();
		StartCoroutine(TitleCoroutine());
	}

	/// <summary>
	/// Fades the press-any-key panel in from the alpha SetAlpha sets, waits for the FX on the
	/// version text to finish, then loads one of two scenes depending on whether the intro has been
	/// played.
	/// </summary>
	private IEnumerator TitleCoroutine()
	{
		SetFlagOff();
		SetAlpha(_pressAnyKeyPanelSprite, ValueTable.GetFloat(76422));
		_pressAnyKeyPanelGameObject.SetActive(ValueTable.GetInt(76426) != 0);
		GameObject.Find(StringTable.Get(22457)).GetComponent<BgLightEffect>().DimInactiveLights();
		yield return StartCoroutine(Tweener.FadeTo(_pressAnyKeyPanelGameObject, ValueTable.GetFloat(76430), ValueTable.GetFloat(76434), (EaseType)ValueTable.GetInt(76438), ValueTable.GetFloat(76442), ValueTable.GetInt(76446) != 0));

		_pressAnyKeyPanelGameObject.SetActive(ValueTable.GetInt(76454) != 0);
		FXPlayer player = _latestVersionTextMesh.gameObject.GetComponent<FXPlayer>();
		// A do-while yields at least one frame before checking IsPlaying, so an effect that only
		// starts next frame is still waited for.
		do
		{
			yield return null;
		}
		while (player.IsPlaying);

		if (SaveManager.Instance.Player.IntroPlayed)
		{
			Preferences.Instance.LoadScene(StringTable.Get(17179), ValueTable.GetInt(76462) != 0);
		}
		else
		{
			Preferences.Instance.LoadScene(StringTable.Get(3579), ValueTable.GetInt(76466) != 0);
		}
	}

	/// <summary>
	/// Spawns the prefab loaded from Resources at the named object's position, with z replaced by a
	/// ValueTable value to set its depth.
	/// </summary>
	private void SpawnEffect()
	{
		Vector3 position = GameObject.Find(StringTable.Get(13287)).transform.position;
		position.z = ValueTable.GetFloat(57258);
		Instantiate(Resources.Load(StringTable.Get(16840)), position, Quaternion.identity);
	}

	/// <summary>
	/// Starts the title and press-any-key text at black and tweens both to white. Only the title
	/// tween is awaited, so the text tween may still be running when this coroutine ends.
	/// </summary>
	private IEnumerator WelcomeCoroutine()
	{
		_titleSprite.color = Color.black;
		_pressAnyKeyTextMesh.color = Color.black;
		_logoGo.GetComponent<FXPlayer>().Play(StringTable.Get(22480));
		StartCoroutine(Tweener.ColorTo(_pressAnyKeyTextMesh.gameObject, Color.white, ValueTable.GetFloat(76490), (EaseType)ValueTable.GetInt(76494), ValueTable.GetFloat(76498), ValueTable.GetInt(76502) != 0));
		yield return StartCoroutine(Tweener.ColorTo(_titleSprite.gameObject, Color.white, ValueTable.GetFloat(76506), (EaseType)ValueTable.GetInt(76510), ValueTable.GetFloat(76514), ValueTable.GetInt(76518) != 0));
	}

	/// <summary>
	/// Marks the press-any-key button as selected from ValueTable, records a checkpoint and fades
	/// the panel one way. It then switches the title and text renderers by ValueTable flags, starts
	/// the logo sequence and fades the panel again. After the button's FX finishes, it sets the
	/// logo's active state.
	/// </summary>
	private IEnumerator TutorialCoroutine()
	{
		SetFlagOff();
		GameObject.Find(StringTable.Get(2223)).GetComponent<Button>().Selected = ValueTable.GetInt(76546) != 0;
		CheckpointManager.Instance.SetCheckpoint(StringTable.Get(17095), ValueTable.GetInt(76550) != 0);
		_pressAnyKeyPanelGameObject.SetActive(ValueTable.GetInt(76554) != 0);
		SetAlpha(_pressAnyKeyPanelSprite, ValueTable.GetFloat(76558));
		yield return StartCoroutine(Tweener.FadeTo(_pressAnyKeyPanelGameObject, ValueTable.GetFloat(76562), ValueTable.GetFloat(76566), (EaseType)ValueTable.GetInt(76570), ValueTable.GetFloat(76574), ValueTable.GetInt(76578) != 0));

		_titleSprite.renderer.enabled = ValueTable.GetInt(76586) != 0;
		_pressAnyKeyTextMesh.renderer.enabled = ValueTable.GetInt(76590) != 0;
		StartCoroutine(PlayLogoSequence());
		yield return StartCoroutine(Tweener.FadeTo(_pressAnyKeyPanelGameObject, ValueTable.GetFloat(76594), ValueTable.GetFloat(76598), (EaseType)ValueTable.GetInt(76602), ValueTable.GetFloat(76606), ValueTable.GetInt(76610) != 0));

		_pressAnyKeyPanelGameObject.SetActive(ValueTable.GetInt(76618) != 0);
		FXPlayer player = GameObject.Find(StringTable.Get(2223)).GetComponent<FXPlayer>();
		do
		{
			yield return null;
		}
		while (player.IsPlaying);

		_logoGo.SetActive(ValueTable.GetInt(76626) != 0);
	}

	/// <summary>
	/// Colors are structs, so the copy is edited and assigned back; changing sprite.color.a in
	/// place would not compile.
	/// </summary>
	private void SetAlpha(tk2dSprite sprite, float alpha)
	{
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}

	private void SetAlpha(tk2dTextMesh textMesh, float alpha)
	{
		Color color = textMesh.color;
		color.a = alpha;
		textMesh.color = color;
		// Commit makes the text mesh apply the new color; the sprite overload does not call it.
		textMesh.Commit();
	}

	/// <summary>
	/// Makes the buttons visible and sets their Selected state before they slide, so they are seen
	/// moving out. Only the language tween is awaited; the vibrate and sound tweens run alongside
	/// it.
	/// </summary>
	private IEnumerator ShowOptionsCoroutine()
	{
		// Paired with the ReduceLockLevel call at the end, which runs once the awaited tween
		// completes.
		GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(76706));
		SetOptionsButtonsVisible(ValueTable.GetInt(76710) != 0);
		SetOptionsButtonsEnabled(ValueTable.GetInt(76714) != 0);
		StartCoroutine(Tweener.MoveTo(_vibrateButtonGo, ValueTable.GetInt(76718) != 0, new Vector3(ValueTable.GetFloat(76722), ValueTable.GetFloat(76726), ValueTable.GetFloat(76730)), ValueTable.GetFloat(76734), (EaseType)ValueTable.GetInt(76738), ValueTable.GetFloat(76742), ValueTable.GetInt(76746) != 0));
		StartCoroutine(Tweener.MoveTo(_soundButtonGo, ValueTable.GetInt(76750) != 0, new Vector3(ValueTable.GetFloat(76754), ValueTable.GetFloat(76758), ValueTable.GetFloat(76762)), ValueTable.GetFloat(76766), (EaseType)ValueTable.GetInt(76770), ValueTable.GetFloat(76774), ValueTable.GetInt(76778) != 0));
		yield return StartCoroutine(Tweener.MoveTo(_languageButtonGo, ValueTable.GetInt(76782) != 0, new Vector3(ValueTable.GetFloat(76786), ValueTable.GetFloat(76790), ValueTable.GetFloat(76794)), ValueTable.GetFloat(76798), (EaseType)ValueTable.GetInt(76802), ValueTable.GetFloat(76806), ValueTable.GetInt(76810) != 0));

		GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(76818));
	}

	/// <summary>
	/// The buttons stay visible while they slide back; their Selected state and renderers are
	/// switched only after the awaited language tween ends.
	/// </summary>
	private IEnumerator HideOptionsCoroutine()
	{
		GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(76842));
		StartCoroutine(Tweener.MoveTo(_vibrateButtonGo, ValueTable.GetInt(76846) != 0, new Vector3(ValueTable.GetFloat(76850), ValueTable.GetFloat(76854), ValueTable.GetFloat(76858)), ValueTable.GetFloat(76862), (EaseType)ValueTable.GetInt(76866), ValueTable.GetFloat(76870), ValueTable.GetInt(76874) != 0));
		StartCoroutine(Tweener.MoveTo(_soundButtonGo, ValueTable.GetInt(76878) != 0, new Vector3(ValueTable.GetFloat(76882), ValueTable.GetFloat(76886), ValueTable.GetFloat(76890)), ValueTable.GetFloat(76894), (EaseType)ValueTable.GetInt(76898), ValueTable.GetFloat(76902), ValueTable.GetInt(76906) != 0));
		yield return StartCoroutine(Tweener.MoveTo(_languageButtonGo, ValueTable.GetInt(76910) != 0, new Vector3(ValueTable.GetFloat(76914), ValueTable.GetFloat(76918), ValueTable.GetFloat(76922)), ValueTable.GetFloat(76926), (EaseType)ValueTable.GetInt(76930), ValueTable.GetFloat(76934), ValueTable.GetInt(76938) != 0));

		SetOptionsButtonsEnabled(ValueTable.GetInt(76946) != 0);
		SetOptionsButtonsVisible(ValueTable.GetInt(76950) != 0);
		GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(76954));
	}

	/// <summary>
	/// Same order as ShowOptionsCoroutine, for the two online buttons; the second button's tween is
	/// the one awaited.
	/// </summary>
	private IEnumerator ShowOnlineCoroutine()
	{
		GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(76978));
		SetOnlineButtonsVisible(ValueTable.GetInt(76982) != 0);
		SetOnlineButtonsEnabled(ValueTable.GetInt(76986) != 0);
		StartCoroutine(Tweener.MoveTo(_onlineFirstButtonGo, ValueTable.GetInt(76990) != 0, new Vector3(ValueTable.GetFloat(76994), ValueTable.GetFloat(76998), ValueTable.GetFloat(77002)), ValueTable.GetFloat(77006), (EaseType)ValueTable.GetInt(77010), ValueTable.GetFloat(77014), ValueTable.GetInt(77018) != 0));
		yield return StartCoroutine(Tweener.MoveTo(_onlineSecondButtonGo, ValueTable.GetInt(77022) != 0, new Vector3(ValueTable.GetFloat(77026), ValueTable.GetFloat(77030), ValueTable.GetFloat(77034)), ValueTable.GetFloat(77038), (EaseType)ValueTable.GetInt(77042), ValueTable.GetFloat(77046), ValueTable.GetInt(77050) != 0));

		GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(77058));
	}

	/// <summary>
	/// Mirrors HideOptionsCoroutine: the buttons slide first and are disabled and hidden
	/// afterwards.
	/// </summary>
	private IEnumerator HideOnlineCoroutine()
	{
		GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(77082));
		StartCoroutine(Tweener.MoveTo(_onlineFirstButtonGo, ValueTable.GetInt(77086) != 0, new Vector3(ValueTable.GetFloat(77090), ValueTable.GetFloat(77094), ValueTable.GetFloat(77098)), ValueTable.GetFloat(77102), (EaseType)ValueTable.GetInt(77106), ValueTable.GetFloat(77110), ValueTable.GetInt(77114) != 0));
		yield return StartCoroutine(Tweener.MoveTo(_onlineSecondButtonGo, ValueTable.GetInt(77118) != 0, new Vector3(ValueTable.GetFloat(77122), ValueTable.GetFloat(77126), ValueTable.GetFloat(77130)), ValueTable.GetFloat(77134), (EaseType)ValueTable.GetInt(77138), ValueTable.GetFloat(77142), ValueTable.GetInt(77146) != 0));

		SetOnlineButtonsEnabled(ValueTable.GetInt(77154) != 0);
		SetOnlineButtonsVisible(ValueTable.GetInt(77158) != 0);
		GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(77162));
	}

	/// <summary>
	/// Children are found with Transform.FindChild under their panel object, so the names are
	/// relative to that panel. Each button gets its starting sprite from current state, and both
	/// groups then get their starting visibility and Selected state from ValueTable.
	/// </summary>
	private void SetupOptionsButtons()
	{
		_optionsGo = GameObject.Find(StringTable.Get(16891));
		_languageButtonGo = _optionsGo.transform.FindChild(StringTable.Get(16918)).gameObject;
		_soundButtonGo = _optionsGo.transform.FindChild(StringTable.Get(16947)).gameObject;
		_vibrateButtonGo = _optionsGo.transform.FindChild(StringTable.Get(2746)).gameObject;

		_onlineGo = GameObject.Find(StringTable.Get(16970));
		_onlineFirstButtonGo = _onlineGo.transform.FindChild(StringTable.Get(17025)).gameObject;
		_onlineSecondButtonGo = _onlineGo.transform.FindChild(StringTable.Get(17058)).gameObject;

		string languageSprite = Localizer2.Instance.LanguageSpriteName;
		_optionsPanelCollectionData = _languageButtonGo.GetComponent<tk2dSprite>().Collection;
		_languageButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(languageSprite);

		if (CheckpointManager.Instance.IsPrimaryUnlocked)
		{
			_soundButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2858));
		}
		else
		{
			_soundButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2885));
		}

		// The vibrate button shows its on sprite only when IsMuted is set and the device supports
		// vibration; otherwise it shows the off sprite.
		if (PlayerController.Instance.IsMuted && SystemInfo.supportsVibration)
		{
			_vibrateButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2914));
		}
		else
		{
			_vibrateButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2945));
		}

		SetOptionsButtonsVisible(ValueTable.GetInt(57262) != 0);
		SetOptionsButtonsEnabled(ValueTable.GetInt(57266) != 0);
		SetOnlineButtonsVisible(ValueTable.GetInt(57270) != 0);
		SetOnlineButtonsEnabled(ValueTable.GetInt(57274) != 0);
	}

	private void TurnSoundOn()
	{
		_soundButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2858));
		CheckpointManager.Instance.EnablePrimary();
	}

	private void TurnSoundOff()
	{
		_soundButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2885));
		CheckpointManager.Instance.DisablePrimary();
	}

	/// <summary>
	/// On a device without vibration support nothing changes, so neither the sprite nor IsMuted is
	/// updated.
	/// </summary>
	private void TurnVibrationOn()
	{
		if (SystemInfo.supportsVibration)
		{
			_vibrateButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2914));
			PlayerController.Instance.IsMuted = ValueTable.GetInt(57278) != 0;
		}
	}

	/// <summary>
	/// Unlike TurnVibrationOn, this runs whether or not the device supports vibration.
	/// </summary>
	private void TurnVibrationOff()
	{
		_vibrateButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(StringTable.Get(2945));
		PlayerController.Instance.IsMuted = ValueTable.GetInt(57282) != 0;
	}

	/// <summary>
	/// Each Selected becomes state when the ValueTable boolean is true and the inverse of state
	/// when it is false, so the table sets the polarity for each button.
	/// </summary>
	private void SetOptionsButtonsEnabled(bool state)
	{
		_languageButtonGo.GetComponent<Button>().Selected = state == (ValueTable.GetInt(57286) != 0);
		_soundButtonGo.GetComponent<Button>().Selected = state == (ValueTable.GetInt(57290) != 0);
		_vibrateButtonGo.GetComponent<Button>().Selected = state == (ValueTable.GetInt(57294) != 0);
	}

	private void SetOptionsButtonsVisible(bool state)
	{
		_languageButtonGo.renderer.enabled = state;
		_soundButtonGo.renderer.enabled = state;
		_vibrateButtonGo.renderer.enabled = state;
	}

	private void SetOnlineButtonsEnabled(bool state)
	{
		_onlineFirstButtonGo.GetComponent<Button>().Selected = state == (ValueTable.GetInt(57298) != 0);
		_onlineSecondButtonGo.GetComponent<Button>().Selected = state == (ValueTable.GetInt(57302) != 0);
	}

	private void SetOnlineButtonsVisible(bool state)
	{
		_onlineFirstButtonGo.renderer.enabled = state;
		_onlineSecondButtonGo.renderer.enabled = state;
	}

	/// <summary>
	/// Reapplies the language sprite and the localized texts, for example after a language change.
	/// Text widths may change, so the badge is placed again beside the subtitle with the same
	/// formula as NameBadgeCoroutine but its own ValueTable entries.
	/// </summary>
	public void RefreshLayout()
	{
		_languageButtonGo.GetComponent<tk2dSprite>().spriteId = _optionsPanelCollectionData.GetSpriteIdByName(Localizer2.Instance.LanguageSpriteName);

		if (!SaveManager.Instance.BackupExists())
		{
			Localizer2.Instance.ApplyText(_latestVersionTextMesh, StringTable.Get(16639));
		}
		else
		{
			Localizer2.Instance.ApplyText(_latestVersionTextMesh, StringTable.Get(16654));
		}

		Localizer2.Instance.ApplyText(_restoreSubtitleTextMesh, StringTable.Get(16159));
		Localizer2.Instance.ApplyText(_welcomeBackTextMesh, StringTable.Get(2651));

		if (_nameBadgeShown)
		{
			// x = subtitle x + rendered width + offset, y = subtitle y + height / divisor. For a
			// subtitle at (1, 0) with bounds 2 by 0.5, x is 3 plus the offset and y is 0.5 divided
			// by the divisor; z keeps the badge's own depth.
			Vector3 position = new Vector3(
				_restoreSubtitleTextMesh.transform.position.x + _restoreSubtitleTextMesh.gameObject.renderer.bounds.size.x + ValueTable.GetFloat(57306),
				_restoreSubtitleTextMesh.transform.position.y + _restoreSubtitleTextMesh.gameObject.renderer.bounds.size.y / ValueTable.GetFloat(57310),
				_nameBadgeSprite.transform.position.z);
			_nameBadgeSprite.transform.position = position;
		}
	}

	/// <summary>
	/// Walks IndexTable.Values from a ValueTable start with a ValueTable step. Example with start 0
	/// and step 1: 50 gems, prices [10, 30, 100], unlocked [true, false, false]. Index 0 is
	/// affordable but unlocked, and index 1 sets result. UnlockedWeapons must be at least as long
	/// as the price array.
	/// </summary>
	private bool CanUnlockWeapon()
	{
		bool result = ValueTable.GetInt(57314) != 0;
		bool found = ValueTable.GetInt(57318) != 0;
		int[] prices = IndexTable.Values;
		int gems = PlayerController.Instance.GemCount;
		bool[] unlocked = PlayerController.Instance.UnlockedWeapons;
		for (int i = ValueTable.GetInt(57322); i < prices.Length; i += ValueTable.GetInt(57334))
		{
			if (gems >= prices[i])
			{
				if (!unlocked[i] && !found)
				{
					// Once found is set from ValueTable, later affordable entries are skipped, so
					// only the first match changes result.
					result = ValueTable.GetInt(57326) != 0;
					found = ValueTable.GetInt(57330) != 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sets _nameBadgeShown, places the badge beside the subtitle, resets its scale and activates
	/// it. It then pulses the badge forever: scale to _badgeEndScale, back to _badgeStartScale,
	/// then wait. The loop has no exit, so the coroutine runs until Unity stops it.
	/// </summary>
	private IEnumerator NameBadgeCoroutine()
	{
		_nameBadgeShown = ValueTable.GetInt(77186) != 0;
		Vector3 position = new Vector3(
			_restoreSubtitleTextMesh.transform.position.x + _restoreSubtitleTextMesh.gameObject.renderer.bounds.size.x + ValueTable.GetFloat(77190),
			_restoreSubtitleTextMesh.transform.position.y + _restoreSubtitleTextMesh.gameObject.renderer.bounds.size.y / ValueTable.GetFloat(77194),
			_nameBadgeSprite.transform.position.z);
		_nameBadgeSprite.transform.position = position;
		_nameBadgeSprite.scale = _badgeStartScale;
		_nameBadgeSprite.gameObject.SetActive(ValueTable.GetInt(77198) != 0);

		while (true)
		{
			yield return StartCoroutine(Tweener.ScaleTo(_nameBadgeSprite.gameObject, _badgeEndScale, ValueTable.GetFloat(77202), (EaseType)ValueTable.GetInt(77206), ValueTable.GetFloat(77210), ValueTable.GetInt(77214) != 0));
			yield return StartCoroutine(Tweener.ScaleTo(_nameBadgeSprite.gameObject, _badgeStartScale, ValueTable.GetFloat(77222), (EaseType)ValueTable.GetInt(77226), ValueTable.GetFloat(77230), ValueTable.GetInt(77234) != 0));
			yield return new WaitForSeconds(ValueTable.GetFloat(77242));
		}
	}
}
