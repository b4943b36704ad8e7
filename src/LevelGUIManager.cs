/*
 * Builds the in-level panels and routes gameplay actions and menu requests to them. Start caches
 * every panel controller and hides it, so Start must run before any Open method or Action case
 * that uses those fields. Action turns a string key into an index through a lazily built static
 * table, then applies the matching effect through LevelManager, PlayerController and the HUD. Most
 * panels are opened by pushing them onto PageNavigator, which Update also drives for the Escape
 * key. Feedback text goes through one FeedbackMessage instance, either shown at once or queued.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._Project.Scripts;
using Gameplay;
using UnityEngine;

public partial class LevelGUIManager : GUIManager {
	// Panels/WindowControllers
	private DefibrillatorGUIController defibrillatorGUIController;
	private DefibrillatorHelpGUIController defibrillatorHelpGUIController;
	private RoundGUIController roundGUIController;
	private NextRoundGUIController nextRoundGUIController;
	private ObjectivesAndTokensGUIController objTokenGUIController;
	private ObjAndTokensHelpGUIController objTokensHelpGUIController;
	private CardsGUIController cardsGUIController;
	private TutorialGUIController tutorialGUIController;
	private PauseGUIController pauseGUIController;
	private WeaponSelectorGUIController weaponSelectorGUIController;
	private FeedbackMessage feedbackMessage;
	private ExitGameplayMessage exitGameplayMessage;

	/// <summary>
	/// Catalog entries looked up in Start; Action passes their IDs to a gems purchase when the
	/// matching counter is zero.
	/// </summary>
	private ShopItem explosionItem;
	private ShopItem mediKitItem;
	private FXPlayer fxPlayer;

	/// <summary>
	/// Shared by all instances and filled on the first Action call, so later calls reuse it; each
	/// key maps to one switch case.
	/// </summary>
	private static Dictionary<string, int> actionIndices;

	/// <summary>
	/// Each panel is found by its child name under this transform; a missing child makes FindChild
	/// return null and the GetComponent call throw. Panels start hidden so they appear only when
	/// pushed onto the navigator.
	/// </summary>
	void Start() {
		explosionItem = Data.Catalog.GetItemByName(StringTable.Get(8025));
		mediKitItem = Data.Catalog.GetItemByName(StringTable.Get(8008));

		defibrillatorGUIController = transform.FindChild("DefibrillatorPanel").GetComponent<DefibrillatorGUIController>();
		defibrillatorGUIController.HideEffect();

		defibrillatorHelpGUIController = transform.FindChild("DefibrillatorHelpPanel").GetComponent<DefibrillatorHelpGUIController>();
		defibrillatorHelpGUIController.HideEffect();

		roundGUIController = transform.FindChild("RoundPanel").GetComponent<RoundGUIController>();
		roundGUIController.HideEffect();

		nextRoundGUIController = transform.FindChild("NextRoundPanel").GetComponent<NextRoundGUIController>();
		nextRoundGUIController.HideEffect();

		objTokenGUIController = transform.FindChild("ObjAndTokensPanel").GetComponent<ObjectivesAndTokensGUIController>();
		objTokenGUIController.HideEffect();

		objTokensHelpGUIController = transform.FindChild("ObjAndTkensHelpPanel").GetComponent<ObjAndTokensHelpGUIController>();
		objTokensHelpGUIController.HideEffect();

		cardsGUIController = transform.FindChild("CardsPanel").GetComponent<CardsGUIController>();
		cardsGUIController.HideEffect();

		pauseGUIController = transform.FindChild("PausePanel").GetComponent<PauseGUIController>();
		pauseGUIController.HideEffect();
		weaponSelectorGUIController = transform.FindChild("WeaponSelectorPanel").GetComponent<WeaponSelectorGUIController>();
		weaponSelectorGUIController.HideEffect();

		tutorialGUIController = transform.FindChild("TutorialPanel").GetComponent<TutorialGUIController>();
		tutorialGUIController.HideEffect ();

		// Found by a scene-wide path rather than under this transform, so the object can live
		// outside this hierarchy.
		exitGameplayMessage = GameObject.Find("WindowManager/ExitGameplayMessage").GetComponent<ExitGameplayMessage>();
		exitGameplayMessage.HideEffect();

		feedbackMessage = GameObject.Find("FeedbackMessage").GetComponent<FeedbackMessage>();

		fxPlayer = GetComponent<FXPlayer>();
	}

    void Update()
    {
        // Escape pauses from live gameplay, or inside pause closes the top layer. The return keeps
        // the PAUSE branch below from running in the same frame, since the state has just become
        // PAUSE.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // While the TVTrick effect on the camera runs, Escape does nothing in gameplay.
            if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY && !tk2dCamera.inst.GetComponent<TVTrick>().IsRunning) {
                LevelManager.Instance.ChangeGameState(Constants.GameStateType.PAUSE);
                return;
            }

            if (LevelManager.Instance.GetGameState() == Constants.GameStateType.PAUSE) {
                // A current page is dismissed first; with none, the navigator pops one level, and
                // gameplay resumes only once no history is left.
                if (PageNavigator.Instance.HasCurrentPage) {
                    PageNavigator.Instance.Dismiss();
                } else {
                    PageNavigator.Instance.Pop();
                    if (!PageNavigator.Instance.HasHistory) {
                        LevelManager.Instance.ChangeGameState(Constants.GameStateType.START_GAMEPLAY);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Unknown or null names fall through with no effect. The table holds seventeen keys, indices 0
	/// to 16, one per case below.
	/// </summary>
	public override void Action(string name) {
		if (actionIndices == null) {
			actionIndices = new Dictionary<string, int>(16);
			actionIndices.Add(Constants.EXPLOSION_SECONDARY_STR, 0);
			actionIndices.Add(Constants.MEDIKIT_SECONDARY_STR, 1);
			actionIndices.Add(Constants.PUNCH_UP, 2);
			actionIndices.Add(Constants.PUNCH_DOWN, 3);
			actionIndices.Add(Constants.PAUSE, 4);
			actionIndices.Add(Constants.SELECT_WEAPON_0, 5);
			actionIndices.Add(Constants.SELECT_WEAPON_1, 6);
			actionIndices.Add(Constants.SELECT_WEAPON_2, 7);
			actionIndices.Add(Constants.SELECT_WEAPON_3, 8);
			actionIndices.Add(Constants.SELECT_WEAPON_4, 9);
			actionIndices.Add(Constants.USE_PASSIVE, 10);
			actionIndices.Add(Constants.USE_CARD_1, 11);
			actionIndices.Add(Constants.USE_CARD_2, 12);
			actionIndices.Add(Constants.USE_CARD_3, 13);
			actionIndices.Add(Constants.USE_CARD_3_2, 14);
			actionIndices.Add(Constants.USE_CARD_4_1, 15);
			actionIndices.Add(Constants.USE_CARD_4_2, 16);
		}

		int index;

		if (name != null && actionIndices.TryGetValue(name, out index)) {
			switch (index) {
				case 0:
					// Explosion and medikit need more than the minimum lives and either live
					// gameplay or the level whose name comes from the string table.
					if (LevelManager.Instance.PlayerHealth.Lives > Constants.MIN_NUM_LIVES) {
						if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY || Application.loadedLevelName.Equals(StringTable.Get(3579))) {
							// With no explosions left, the purchase is made in gems and
							// TryUseExplosionPower is handed over as the callback; otherwise it is
							// used directly.
							if (PlayerController.Instance.ExplosionCounter == 0) {
								Data.Catalog.Purchase(explosionItem.ID, Merchant.Gems, LevelManager.Instance.Weapons.TryUseExplosionPower);
							} else {
								LevelManager.Instance.Weapons.TryUseExplosionPower();
							}
						}				
					}
					break;

				case 1:
					if (LevelManager.Instance.PlayerHealth.Lives > Constants.MIN_NUM_LIVES) {
						if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY || Application.loadedLevelName.Equals(StringTable.Get(3579))) {
							// Same flow as the explosion case, with the medikit counter and
							// TryUseMedikit as the callback.
							if (PlayerController.Instance.MediKitCounter == 0) {
								Data.Catalog.Purchase(mediKitItem.ID, Merchant.Gems, LevelManager.Instance.PlayerHealth.TryUseMedikit);
							} else {
								LevelManager.Instance.PlayerHealth.TryUseMedikit();
							}
						}
					}
					break;

				case 2:
					if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY) {
						LevelManager.Instance.PauseGame();
					}
					break;

				case 3:
					if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY) {
						LevelManager.Instance.ChangeGameState(Constants.GameStateType.WEAPON_SELECTION);	
					}
					break;

				case 4:
					// Audio is set to the paused level and time is frozen before the weapon
					// selector opens, so gameplay stops behind it.
					CheckpointManager.Instance.SetMasterVolume(Constants.AUDIO_PAUSED);
					Time.timeScale = 0f;
					LevelManager.Instance.GuiManager.OpenWeaponSelectorGui();
					break;

				case 5:
					LevelManager.Instance.Weapons.SelectWeapon(Constants.WeaponTypes.NORMAL);
					break;

				case 6:
					LevelManager.Instance.Weapons.SelectWeapon(Constants.WeaponTypes.MULTI);
					break;

				case 7:
					LevelManager.Instance.Weapons.SelectWeapon(Constants.WeaponTypes.SPREAD);
					break;

				case 8:
					LevelManager.Instance.Weapons.SelectWeapon(Constants.WeaponTypes.HEATSEAKER);
					break;
				case 9:
					LevelManager.Instance.Weapons.SelectWeapon(Constants.WeaponTypes.CONVECTRON);
					break;

				case 10:
					PlayerController.Instance.AddExplosions(Constants.PENDING_PASSIVE);
					LevelManager.Instance.Hud.UpdateExplosionText();
					EnqueueFeedbackMessage(Constants.PASSIVE_FEEDBACK, ColorPalette.Highlight, Constants.MAX_FEEDBACK_TIME);
					break;

				case 11:
					// The count is raised before the check, so the new value is tested. The loop
					// reads only even positions of IndexTable.Values and stops at the first match;
					// with values {4, 9, 6, 2} and a count of 6, position 2 matches.
					PlayerController.Instance.GemCount++;
					int cardType = PlayerController.Instance.GemCount;
					bool isTuto = false;
					for (int i = 0; i < IndexTable.Values.Length && !isTuto; i += 2) {
						isTuto = (cardType == IndexTable.Values[i]);
					}
					if (isTuto) {
						EnqueueFeedbackMessage(Constants.TUTORIAL_FEEDBACK, Color.green, Constants.FOREVER_DURATION);
						fxPlayer.Stop(Constants.DEFAULT_AUDIO);
					} else {
						// For a non-matching count the shown number is the count modulo INDEXER;
						// with a count of 7 and an INDEXER of 5 the message shows 2.
						ShowFeedbackMessage(string.Format(Constants.MULTI_FEEDBACK, Localizer2.Instance.GetLocalizedString("GEMS"), (cardType % Constants.INDEXER).ToString()), Color.white, Constants.FOREVER_DURATION);
						fxPlayer.Stop(Constants.SHORT_DURATION_AUDIO);
					}
						
					break;

				case 12:
					// Lives are raised only up to NumReviveLives by adding the difference; with 3
					// revive lives and 1 life, UpdateNumLives gets 2. At or above that level
					// nothing happens.
					if (LevelManager.Instance.PlayerHealth.NumReviveLives > LevelManager.Instance.PlayerHealth.Lives) {
						LevelManager.Instance.PlayerHealth.UpdateNumLives(LevelManager.Instance.PlayerHealth.NumReviveLives - LevelManager.Instance.PlayerHealth.Lives);
						EnqueueFeedbackMessage(Constants.DEFIBRILLATOR_FEEDBACK, Color.green, Constants.MID_SHORT_DURATION);
					}
					break;

				case 13:
					PlayerController.Instance.AddMediKits(Constants.PENDING_DISCOUNT);
					LevelManager.Instance.Hud.UpdateMediKitText();
					EnqueueFeedbackMessage(Constants.DISCOUNT_FEEDBACK, Color.green, Constants.MID_SHORT_DURATION);
					break;

				case 14:
					LevelManager.Instance.Weapons.AddAmmunition(Constants.WeaponTypes.CONVECTRON, Constants.AMMO_CARD_1);
					EnqueueFeedbackMessage(Constants.NEW_WEAPON_FEEDBACK_0, Color.white, Constants.MID_LONG_DURATION);
					// In the tutorial's gameplay step the grab is handed on to the tutorial.
					if (LevelManager.Instance is TutorialManager && LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY) {
						(LevelManager.Instance as TutorialManager).FirstWeaponGrab(Constants.PowerUpType.AMMO);
					}
					break;

				case 15:
					// Same as the previous case with a different ammunition amount and message,
					// including the tutorial hand-off.
					LevelManager.Instance.Weapons.AddAmmunition(Constants.WeaponTypes.CONVECTRON, Constants.AMMO_CARD_2);
					EnqueueFeedbackMessage(Constants.NEW_WEAPON_FEEDBACK_1, Color.white, Constants.MID_LONG_DURATION);
					if (LevelManager.Instance is TutorialManager && LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY) {
						(LevelManager.Instance as TutorialManager).FirstWeaponGrab(Constants.PowerUpType.AMMO);
					}
					break;

				case 16:
					// Unlike the two ammunition cases above, this one does not notify the
					// tutorial.
					LevelManager.Instance.Weapons.AddAmmunition(Constants.WeaponTypes.CONVECTRON, Constants.AMMO_CARD_3);
					EnqueueFeedbackMessage(Constants.NEW_WEAPON_FEEDBACK_2, Color.white, Constants.MID_LONG_DURATION);
					break;
			}
		}
	}

	/// <summary>
	/// Pushes the panel onto the navigator and disables the HUD controls.
	/// </summary>
	public void OpenDefibrillatorGui() {
		PageNavigator.Instance.Push(defibrillatorGUIController);
		LevelManager.Instance.Hud.DisableControls();
		LevelManager.Instance.Hud.HidePowerUps();
	}

	/// <summary>
	/// Pushes the help panel, disables HUD controls and hides power-ups.
	/// </summary>
	public void OpenDefibrillatorHelpGui() {
		PageNavigator.Instance.Push(defibrillatorHelpGUIController);
		LevelManager.Instance.Hud.DisableControls();
		LevelManager.Instance.Hud.HidePowerUps();
	}

	/// <summary>
	/// Runs as a coroutine on this object, so the intro stops if the object is disabled.
	/// </summary>
	public void StartLevelIntro() {
		StartCoroutine(LevelIntroRoutine());
	}

	/// <summary>
	/// Player and level data are refreshed from the world and fully saved before the round panel
	/// appears; the extra null yield waits one more frame after saving. The gem text shows the
	/// count minus the selected power-up's price, so a power-up must be selected by then.
	/// </summary>
	IEnumerator LevelIntroRoutine() {
		LevelManager.Instance.BeginRingSpin();
		SaveManager.Instance.Player.LoadFromWorld();
		SaveManager.Instance.Level.Refresh();

		yield return StartCoroutine(SaveManager.Instance.SaveAllRoutine());
		yield return null;

		PageNavigator.Instance.Push(roundGUIController);
		LevelManager.Instance.Hud.ShowWeaponPanel();
		LevelManager.Instance.Hud.SetStatText(PlayerController.Instance.InventoryCounts[Constants.GEMS_INDEX] - LevelManager.Instance.PlayerStats.powerUpSelected.Price, CoroutineTarget.Gems);
	}

	/// <summary>
	/// Any selected power-up is unselected first so it is not carried into the next round screen.
	/// </summary>
	public void OpenNextRoundGui() {
		if (LevelManager.Instance.PlayerStats.powerUpSelected != null) {
			LevelManager.Instance.PlayerStats.powerUpSelected.UnSelect();
		}

		PageNavigator.Instance.Push(nextRoundGUIController);
		LevelManager.Instance.Hud.HidePowerUps();
	}

	/// <summary>
	/// The round is advanced in PlayerStats before the panel is shown, so the panel reads the new
	/// round.
	/// </summary>
	public void ProceedToNextRound() {
		LevelManager.Instance.PlayerStats.StartNextRound();
		PageNavigator.Instance.Push(nextRoundGUIController);
	}

	/// <summary>
	/// Disables HUD controls but leaves power-ups visible, unlike the defibrillator panels.
	/// </summary>
	public void OpenObjectivesGui() {
		PageNavigator.Instance.Push(objTokenGUIController);
		LevelManager.Instance.Hud.DisableControls();
	}

	public void OpenObjectivesHelpGui() {
		PageNavigator.Instance.Push(objTokensHelpGUIController);
		LevelManager.Instance.Hud.DisableControls();
	}

	/// <summary>
	/// Hides power-ups but keeps HUD controls enabled.
	/// </summary>
	public void OpenCardsGui() {
		PageNavigator.Instance.Push(cardsGUIController);
		LevelManager.Instance.Hud.HidePowerUps();
	}

	/// <summary>
	/// Only pushes the panel; the HUD is left untouched.
	/// </summary>
	public void OpenTutorialGui() {
		PageNavigator.Instance.Push(tutorialGUIController);
	}

	/// <summary>
	/// IsEnabled is set from the DISABLED constant before the push, then HUD controls are disabled
	/// and power-ups hidden.
	/// </summary>
	public void OpenPauseGui() {
		IsEnabled = (Constants.DISABLED != 0);
		PageNavigator.Instance.Push(pauseGUIController);
		LevelManager.Instance.Hud.DisableControls();
		LevelManager.Instance.Hud.HidePowerUps();
	}

	/// <summary>
	/// Same as opening pause, but power-ups stay visible.
	/// </summary>
	public void OpenWeaponSelectorGui() {
		IsEnabled = (Constants.DISABLED != 0);
		PageNavigator.Instance.Push(weaponSelectorGUIController);
		LevelManager.Instance.Hud.DisableControls();
	}


	/// <summary>
	/// Pause asks about quitting, live gameplay about resetting; in any other state no dialog is
	/// shown.
	/// </summary>
	public void ShowExitMessage() {
		if (LevelManager.Instance.GetGameState() == Constants.GameStateType.PAUSE) {
			PageNavigator.Instance.Show(exitGameplayMessage, Constants.TXT_QUIT_TITLE1, Constants.TXT_QUIT_TITLE2, string.Empty, DialogButtons.YesNo);
		} else if (LevelManager.Instance.GetGameState() == Constants.GameStateType.START_GAMEPLAY) {
			PageNavigator.Instance.Show(exitGameplayMessage, Constants.TXT_RESET_TITLE1, Constants.TXT_RESET_TITLE2, string.Empty, DialogButtons.YesNo);
		}
	}

	/// <summary>
	/// Shows the text at once through FeedbackMessage.Show, while the Enqueue overloads below hand
	/// it to Enqueue.
	/// </summary>
	public void ShowFeedbackMessage(string text) {
		feedbackMessage.Show(text);
	}

	public void ShowFeedbackMessage(string text, Color c, float t) {
		feedbackMessage.Show(text, c, t);
	}

	public void EnqueueFeedbackMessage(string text) {
		feedbackMessage.Enqueue(text);
	}

	/// <summary>
	/// Queues the text in white for the given time.
	/// </summary>
	public void EnqueueFeedbackMessage(string text, float t) {
		feedbackMessage.Enqueue(text, Color.white, t);
	}

	public void EnqueueFeedbackMessage(string text, Color c, float t) {
		feedbackMessage.Enqueue(text, c, t);
	}

}
