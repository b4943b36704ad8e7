/*
 * Sets up and runs one level. Awake finds the player and publishes the instance. Start wires scene
 * components, registers the game states, shuffles the level keys and picks the first state. Update
 * then enters that state on the first frame. The remaining methods are entry points that other
 * code reaches through Instance. They route enemy kills into score, power-up drops and objectives,
 * switch weapons, show key sprites, and drive the timed coroutines for the level end and the alarm
 * light spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

public partial class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start from the HUDManager on this same GameObject, so it stays null until Start
	/// has run.
	/// </summary>
	private HUDManager m_hudManager;
	private LevelGUIManager m_guiManager;
	private RoundController m_playerStats;
	protected StateMachine gameStateMachine;
	protected PowerUpDropper effectsManager;
	private LevelProgress m_progressTracker;
	private Transform m_playerTransform;
	/// <summary>
	/// Holds the world positions of the player's two weapon slots, filled once in Start;
	/// SpawnPoints hands out this same array, not a copy.
	/// </summary>
	private Vector2[] m_weaponsPositions;
	private PlayerLife m_playerLife;
	private WavesManager m_wavesManager;
	private Armory m_armory;
	/// <summary>
	/// Evaluated when the component instance is created, before Awake, so the tutorial flag comes
	/// from ValueTable and not from the scene.
	/// </summary>
	private bool m_tutorialEnabled = ValueTable.GetInt(8844) != 0;
	private bool m_isFinished;
	protected Constants.GameStateType currentGameState;
	private uint m_bonusCounter;
	private bool m_doubleScoreActive;
	private bool m_dropsEnabled;
	private tk2dSprite m_levelKeys;
	/// <summary>
	/// The shuffled key order; its length comes from ValueTable and InitializeKeys fills it only on
	/// a fresh (not loaded) game.
	/// </summary>
	private int[] m_levelKeyIndex = new int[ValueTable.GetInt(8848)];
	/// <summary>
	/// Position inside m_levelKeyIndex, not a key value itself; AdvanceIndex keeps it in range by
	/// wrapping with modulo.
	/// </summary>
	private int m_currentKeyIndex = ValueTable.GetInt(8852);
	private FXPlayer m_FXPlayer;
	private GameObject m_bankAlarmFlashingLight;
	/// <summary>
	/// Computed in Start from a PlayerController counter; while true, HandleEnemyKilled raises drop
	/// chances.
	/// </summary>
	private bool m_Blitz30Enabled = false;

	[HideInInspector]
	public int[] waypointIndices;
	
	private int m_TotalScore;

	/// <summary>
	/// Singleton like access
	/// </summary>
	private static LevelManager m_instance = null;
	/// <summary>
	/// Set in Awake, so components that read it in their own Start or later see this level; before
	/// Awake it is null.
	/// </summary>
	public static LevelManager Instance
	{
		get
		{
			return m_instance;
		}
	}
	
	/// <summary>
	/// Shortcut for m_guiManager
	/// </summary>
	public LevelGUIManager GuiManager
	{ get { return m_guiManager; } }
	
	/// <summary>
	/// Shortcut for m_hudManager
	/// </summary>
	public HUDManager Hud
	{ get { return m_hudManager; } }
	
	public RoundController PlayerStats
	{ get { return m_playerStats; } }

	public PowerUpDropper EffectsManager
	{ get { return effectsManager; } }

	public LevelProgress ProgressTracker
	{ get { return m_progressTracker; } }

	/// <summary>
	/// The wawes manager for this level.
	/// </summary>
	public WavesManager Waves
	{ get { return m_wavesManager; } }

	/// <summary>
	/// The player life.
	/// </summary>
	public PlayerLife PlayerHealth
	{ get { return m_playerLife; } }

	/// <summary>
	/// Shortcut to the armory
	/// </summary>
	public Armory Weapons
	{ get { return m_armory; } }

	public bool TutorialEnabled
	{
		get { return m_tutorialEnabled; }
		set { m_tutorialEnabled = value; }
	}

	/// <summary>
	/// Returns the position of the player
	/// </summary>
	public Vector2 LevelCenter
	{
		// The player's Vector3 position is converted implicitly to Vector2, dropping z.
		get { return m_playerTransform.position; }
	}

	public Vector2[] SpawnPoints
	{
		get { return m_weaponsPositions; }
	}

	public bool IsFinished
	{
		get { return m_isFinished; }
	}

	public uint BonusCounter
	{
		get { return m_bonusCounter; }
		set { m_bonusCounter = value; }
	}

	public bool DoubleScoreActive
	{
		get { return m_doubleScoreActive; }
		set { m_doubleScoreActive = value; }
	}

	public bool DropsEnabled
	{
		get { return m_dropsEnabled; }
		set { m_dropsEnabled = value; }
	}

	public bool HasAmmo
	{
		// Looks up one entry of the armory's ammunition array and compares it to a threshold, both
		// chosen by ValueTable; m_armory is null until Start, so reading this earlier throws.
		get { return m_armory.CurrentAmmunition[ValueTable.GetInt(8272)] > ValueTable.GetInt(8276); }
	}

	public int TotalScore
	{
		get { return m_TotalScore; }
		private set { m_TotalScore = value; }
	}

	public int CurrentIndex
	{
		get { return m_currentKeyIndex; }
		set { m_currentKeyIndex = value; }
	}

	public int[] ShuffledIndices
	{
		get { return m_levelKeyIndex; }
	}

	void Awake()
	{
		// The player must be found here because Start reads m_playerTransform for its components
		// and slot positions.
		m_playerTransform = GameObject.Find("PlayerSlider").transform;
		m_bankAlarmFlashingLight = GameObject.Find("BankAlarmLight");
		AnalyticsManager.Instance.LogEvent(Application.loadedLevelName);
		
		// A missing "Base" object triggers a load of the "BankCreator" scene; the rest of Awake
		// still runs in this frame.
		if (GameObject.Find("Base") == null)
		{
			Application.LoadLevel("BankCreator");
		}

		m_instance = this;
		// These three plain objects are created in Awake rather than Start, so other scripts can
		// reach them through Instance from their own Start.
		m_playerStats = new RoundController();
		effectsManager = new PowerUpDropper();
		m_progressTracker = new LevelProgress();
	}

	protected virtual void Start()
	{
		m_wavesManager = transform.FindChild("WavesManager").GetComponent<WavesManager>();
		m_playerLife = m_playerTransform.GetComponent<PlayerLife>();
		m_armory = m_playerTransform.GetComponent<Armory>();

		// The array length and both slot indices come from ValueTable; both indices must fall
		// below that length or the assignments throw.
		m_weaponsPositions = new Vector2[ValueTable.GetInt(8280)];
		m_weaponsPositions[ValueTable.GetInt(8284)] = m_playerTransform.FindChild("SlotLeft").transform.position;
		m_weaponsPositions[ValueTable.GetInt(8288)] = m_playerTransform.FindChild("SlotRight").transform.position;
		
		m_hudManager = GetComponent<HUDManager>();
		m_guiManager = GameObject.Find("LevelGUI").GetComponent<LevelGUIManager>();
		m_levelKeys = GameObject.Find("Key").GetComponent<tk2dSprite>();
		m_bankAlarmFlashingLight.SetActive(ValueTable.GetInt(8292) != 0);
		
		// The machine must exist before RegisterStates fills it, and all states must be registered
		// before Update asks it to enter currentGameState.
		gameStateMachine = new StateMachine();

		RegisterStates();

		CheckpointManager.Instance.ResetCheckpoints();

		PageNavigator.Instance.SetZoomRoot(GameObject.Find("ScreenBriefing"));

		m_FXPlayer = transform.GetComponent<FXPlayer>();

		// The FX container is optional; when present, two of its children get local positions read
		// from ValueTable.
		var positioningContainer = transform.FindChild("FXPlayerNGUIContainer");
		if (positioningContainer != null)
		{
			positioningContainer.GetChild(ValueTable.GetInt(8296)).transform.localPosition = new Vector3(ValueTable.GetFloat(8300), ValueTable.GetFloat(8304), ValueTable.GetFloat(8308));
			positioningContainer.GetChild(ValueTable.GetInt(8312)).transform.localPosition = new Vector3(ValueTable.GetFloat(8316), ValueTable.GetFloat(8320), ValueTable.GetFloat(8324));
		}

		m_dropsEnabled = GameData.Instance.HasFlag((ObjectiveFlag)ValueTable.GetInt(8328));
		m_playerStats.IsTracking = GameData.Instance.HasFlag((ObjectiveFlag)ValueTable.GetInt(8332));

		SetupLevelData();

		// The counter is compared with one table value, which picks one of two other table values;
		// the flag is true when the picked value is non-zero.
		m_Blitz30Enabled = (PlayerController.Instance.GetNamedCounter("Blitz30Enabled") == ValueTable.GetInt(8336)
			? ValueTable.GetInt(8340)
			: ValueTable.GetInt(8344)) != 0;
		
		// A loaded game keeps its stored key order, starts in its own state and has the loaded
		// flag rewritten from ValueTable. A new game shuffles the keys and shows the current one
		// first.
		if (PlayerController.Instance.IsGameLoaded)
		{
			currentGameState = (Constants.GameStateType)ValueTable.GetInt(8348);
			PlayerController.Instance.IsGameLoaded = ValueTable.GetInt(8352) != 0;
		}
		else
		{
			InitializeKeys();
			ShowIndexSprite(m_currentKeyIndex);
			currentGameState = (Constants.GameStateType)ValueTable.GetInt(8356);
		}
	}

	void Update()
	{
		// The machine reports state 0 until a state has been entered, so the first Update enters
		// the state that Start chose.
		if (gameStateMachine.GetGameState() == 0)
		{
			gameStateMachine.ChangeGameState(currentGameState);
		}

		if (!m_isFinished)
		{
			gameStateMachine.GetStageData().OnExit();
		}
	}
	
	void OnApplicationPause(bool Pause)
	{
		if (Pause)
		{
			// Reads the state through Instance, not this; the game is paused only when the current
			// state equals the value from ValueTable.
			if ((int)Instance.GetGameState() == ValueTable.GetInt(8360))
			{
				Instance.PauseGame();
			}
		}
	}

	public void StartLevelSequence()
	{
		AnalyticsManager.Instance.Tracker.Data.Attempts += ValueTable.GetInt(8364);
		PlayerController.Instance.CoinCount = m_levelKeys.spriteId;
		
		m_playerLife.HealUp();

		// The end sequence starts right away, after the attempt is counted and the player is
		// healed.
		StartCoroutine(LevelEndSequence());
	}

	IEnumerator LevelEndSequence()
	{
		// Input lock is raised for the whole sequence and lowered only at its last line, so
		// stopping the coroutine early, or destroying this object, leaves the lock raised.
		GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(75854));
		yield return new WaitForSeconds(GameTuning.EndSequenceDelay);

		PlayOutroEffect();
		tk2dCamera.inst.GetComponent<TVTrick>().BeginTurnOff();
		yield return new WaitForSeconds(ValueTable.GetFloat(75862));

		// Remaining arcade lives choose the next state; the other branch also changes
		// Time.timeScale before switching.
		if (m_playerLife.ArcadeLife > (uint)ValueTable.GetInt(75870))
		{
			ChangeGameState((Constants.GameStateType)ValueTable.GetInt(75874));
		}
		else
		{
			Time.timeScale = ValueTable.GetFloat(75878);
			ChangeGameState((Constants.GameStateType)ValueTable.GetInt(75882));
		}

		GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(75886));
	}

	public virtual void HandleEnemyKilled(Vector2 pPosition, bool pIsBonus, uint pPoints, ZombieKind pKind, Constants.PowerUpType pPowerUpType, float pDropChance, EnemyInfo pEnemyInfoContainer)
	{
		if (m_Blitz30Enabled)
		{
			// Mathf.Min caps the boosted chance: 0.9 plus a bonus of 0.2 gives 1.1, which is cut
			// down to the ValueTable cap whenever the cap is lower.
			pDropChance = Mathf.Min(pDropChance + GameTuning.DropChanceBonus, ValueTable.GetFloat(8368));
		}

		// Power-up drop, score and objective counting all use the same kill data; objective
		// counting runs only while drops are enabled.
		effectsManager.TrySpawnPowerUp(pPosition, pPowerUpType, pDropChance);
		m_playerStats.AddScore(pIsBonus, pPoints, pKind);

		if (m_dropsEnabled)
		{
			IncreaseZoneRankStats(pEnemyInfoContainer);
		}

		m_playerStats.Info.RouteAimInput(pPosition);
	}

	#region STATE MANAGEMENT
	public void ChangeGameState(Constants.GameStateType pStateType)
	{
		gameStateMachine.ChangeGameState(pStateType);
	}

	public Constants.GameStateType GetGameState()
	{
		return gameStateMachine.GetGameState();
	}
	
	public GameStateBase GetStageData()
	{
		return gameStateMachine.GetStageData();
	}
	#endregion
	
	public void SetWeapon(Constants.WeaponTypes pType)
	{
		m_armory.SelectWeapon(pType);
	}

	public void ApplyWeaponSwitch(bool pIsOverTime)
	{	
		if (pIsOverTime)
		{
			// In overtime, a weapon type gains ammunition equal to the burst count of one armory
			// slot, then the selected weapon changes. The type, the slot and the weapon all come
			// from ValueTable.
			m_armory.AddAmmunition((Constants.WeaponTypes)ValueTable.GetInt(8460), m_armory.WeaponSlots[ValueTable.GetInt(8464)].burstCount);
			LevelManager.Instance.SetWeapon((Constants.WeaponTypes)ValueTable.GetInt(8468));
		}
		else
		{
			// Without overtime, no weapon changes; only a red feedback message is queued, shown
			// for a ValueTable duration.
			LevelManager.Instance.GuiManager.EnqueueFeedbackMessage("SID_NOTIF_INFO_MOTION_DETECTOR_02", Color.red, ValueTable.GetFloat(8472));
		}
	}

	public void ShowIndexSprite(int pIndex)
	{
		// D2 pads the key value to two digits, so a stored key of 7 looks up the sprite named
		// "L07_01"; pIndex must be a valid slot of m_levelKeyIndex.
		m_levelKeys.spriteId = m_levelKeys.GetSpriteIdByName(string.Format("L{0:D2}_01", m_levelKeyIndex[pIndex]));
	}

	public void AdvanceIndex()
	{
		// Modulo wraps the position back to the start: with 4 slots and a step of 1, index 3 gives
		// (3 + 1) % 4 = 0. The new key sprite is shown at once.
		m_currentKeyIndex = (m_currentKeyIndex + ValueTable.GetInt(8476)) % m_levelKeyIndex.Length;
		ShowIndexSprite(m_currentKeyIndex);
	}

	public virtual void ReturnToMenu()
	{
		// Virtual, like PauseGame, so a derived level can send these requests elsewhere; each one
		// is a ChangeGameState call with a ValueTable state.
		ChangeGameState((Constants.GameStateType)ValueTable.GetInt(8480));
	}

	public virtual void PauseGame()
	{
		ChangeGameState((Constants.GameStateType)ValueTable.GetInt(8484));
	}

	public void EnterLevelComplete()
	{
		ChangeGameState((Constants.GameStateType)ValueTable.GetInt(8488));
	}

	public void PlayIntroEffect()
	{
		m_FXPlayer.Play(StringTable.Get(9443));
	}

	public void PlayOutroEffect()
	{
		m_FXPlayer.Play(StringTable.Get(9466));
	}

	public void BeginRingSpin()
	{
		// The light is switched on or off by a ValueTable value before the spin starts, then the
		// coroutine turns it each frame.
		m_bankAlarmFlashingLight.SetActive(ValueTable.GetInt(8492) != 0);
		
		StartCoroutine(RingSpinSequence());
	}
	
	IEnumerator RingSpinSequence()
	{
		float spinSpeed = ValueTable.GetFloat(75910);
		float elapsed = ValueTable.GetFloat(75914);
		float spinDuration = ValueTable.GetFloat(75918);

		// Rotation is scaled by Time.deltaTime, so the spin speed does not depend on frame rate.
		// The loop ends on the first frame where elapsed passes spinDuration, after which the
		// light's active state is set again.
		while (elapsed <= spinDuration)
		{
			m_bankAlarmFlashingLight.transform.RotateAround(Vector3.back, spinSpeed * Time.deltaTime);
			elapsed += Time.deltaTime;
			yield return null;
		}

		m_bankAlarmFlashingLight.SetActive(ValueTable.GetInt(75926) != 0);
	}

	private float Linear2D(float diff, float axis)
	{
		return diff * axis / ValueTable.GetFloat(8496);
	}

	private int Linear2D(int diff, int axis)
	{
		return diff * axis / ValueTable.GetInt(8500);
	}

	/// <summary>
	/// Credits objectives for a kill by how the enemy was hurt. When TryGetInjureType succeeds, the
	/// switch adds fixed amounts per injure type; grenade kills get extra credit for two enemy
	/// types, and unlisted types add nothing. Otherwise two HasInjureType checks are tried in
	/// order, and only the first match counts.
	/// </summary>
	private void IncreaseZoneRankStats(EnemyInfo pEnemyInfoContainer)
	{
		// The starting value is passed by ref, so it is what remains if TryGetInjureType leaves it
		// unchanged.
		InjureType lInjureType = (InjureType)ValueTable.GetInt(8508);
		if (pEnemyInfoContainer.TryGetInjureType(ref lInjureType))
		{
			switch (lInjureType)
			{
			case InjureType.Grenade:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8512), (uint)ValueTable.GetInt(8516));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8520), (uint)ValueTable.GetInt(8524));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8528), (uint)ValueTable.GetInt(8532));
				if ((int)pEnemyInfoContainer.EnemyType == ValueTable.GetInt(8536))
				{
					GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8540), (uint)ValueTable.GetInt(8544));
					GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8548), (uint)ValueTable.GetInt(8552));
					GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8556), (uint)ValueTable.GetInt(8560));
				}
				if ((int)pEnemyInfoContainer.EnemyType == ValueTable.GetInt(8564))
				{
					GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8568), (uint)ValueTable.GetInt(8572));
					GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8576), (uint)ValueTable.GetInt(8580));
				}
				break;
			case InjureType.Kamikaze:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8584), (uint)ValueTable.GetInt(8588));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8592), (uint)ValueTable.GetInt(8596));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8600), (uint)ValueTable.GetInt(8604));
				break;
			case InjureType.Shotgun:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8608), (uint)ValueTable.GetInt(8612));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8616), (uint)ValueTable.GetInt(8620));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8624), (uint)ValueTable.GetInt(8628));
				break;
			case InjureType.Mine:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8632), (uint)ValueTable.GetInt(8636));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8640), (uint)ValueTable.GetInt(8644));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8648), (uint)ValueTable.GetInt(8652));
				break;
			case InjureType.Melee:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8656), (uint)ValueTable.GetInt(8660));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8664), (uint)ValueTable.GetInt(8668));
				break;
			case InjureType.Turret:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8672), (uint)ValueTable.GetInt(8676));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8680), (uint)ValueTable.GetInt(8684));
				break;
			case InjureType.Fire:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8688), (uint)ValueTable.GetInt(8692));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8696), (uint)ValueTable.GetInt(8700));
				break;
			case InjureType.Electric:
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8704), (uint)ValueTable.GetInt(8708));
				GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8712), (uint)ValueTable.GetInt(8716));
				break;
			default:
				break;
			}
		}
		else if (pEnemyInfoContainer.HasInjureType((InjureType)ValueTable.GetInt(8720)))
		{
			GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8724), (uint)ValueTable.GetInt(8728));
			GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8732), (uint)ValueTable.GetInt(8736));
		}
		else if (pEnemyInfoContainer.HasInjureType((InjureType)ValueTable.GetInt(8740)))
		{
			GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8744), (uint)ValueTable.GetInt(8748));
			GameData.Instance.IncreaseObjectives((Constants.ObjectiveType)ValueTable.GetInt(8752), (uint)ValueTable.GetInt(8756));
		}
	}

	/// <summary>
	/// Reset the keys to a random ordering.
	/// </summary>
	private void InitializeKeys()
	{
		// Maps each possible key to whether it has been used; the first loop fills it with every
		// key in the ValueTable range, all with the same starting flag.
		Dictionary<int, bool> lIntChecker = new Dictionary<int, bool>();
		for (int lCurrentKey = ValueTable.GetInt(8760); lCurrentKey < ValueTable.GetInt(8776); lCurrentKey += ValueTable.GetInt(8772))
		{
			lIntChecker.Add(lCurrentKey + ValueTable.GetInt(8764), ValueTable.GetInt(8768) != 0);
		}

		int lRandomValue = ValueTable.GetInt(8780);
		for (int lCurrentKey = ValueTable.GetInt(8784); lCurrentKey < m_levelKeyIndex.Length; lCurrentKey += ValueTable.GetInt(8800))
		{
			// Draws again until it hits a key not yet marked, then marks it, so no key is stored
			// twice. The range must hold at least as many unused keys as m_levelKeyIndex has
			// slots, and a drawn value missing from the dictionary makes its indexer throw
			// KeyNotFoundException.
			do
			{
				lRandomValue = Localizer.RandomUtil.Range(ValueTable.GetInt(8788), ValueTable.GetInt(8792));
			} while (lIntChecker[lRandomValue]);

			lIntChecker[lRandomValue] = ValueTable.GetInt(8796) != 0;
			m_levelKeyIndex[lCurrentKey] = lRandomValue;
		}

		// The shuffle also resets the current position, so ShowIndexSprite right after it in Start
		// shows the key at that reset position.
		m_currentKeyIndex = ValueTable.GetInt(8804);
		lIntChecker.Clear();
		lIntChecker = null;
	}
	
	private void AddMine(GameObject pItem, int pListIndex, float pAngle, Vector3 pNewPosition)
	{
		if (pItem != null)
		{
			// Only the z of the copied position is replaced; pItem's own transform changes through
			// Initialize, the local rotation and localPosition.
			pNewPosition.z = ValueTable.GetFloat(8808);

			pItem.GetComponent<Mine>().Initialize(pListIndex);

			// pAngle is used as a rotation angle around the local forward axis.
			pItem.transform.RotateAroundLocal(Vector3.forward, pAngle);
			pItem.transform.localPosition = pNewPosition;
		}
	}
	
	/// <summary>
	/// Create the different states available during the level and
	/// add them to the list of level states.
	/// </summary>
	protected virtual void RegisterStates()
	{
		// Eight states are registered, each under a ValueTable key; a derived level can override
		// this to register other states, and it must run before any ChangeGameState call.
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8812), new RespawnState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8816), new GameplayState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8820), new PlayingState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8824), new MenuState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8828), new LevelCompleteState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8832), new LevelRestoreState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8836), new PauseState());
		gameStateMachine.AddState((Constants.GameStateType)ValueTable.GetInt(8840), new GameOverState());
	}
}
