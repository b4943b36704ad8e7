using UnityEngine;
using Gameplay;

/// <summary>
/// Level manager of the tutorial level: it adds the tutorial steps to the level states, starts on
/// the tutorial intro and shows each step's message through the TutorialGUIManager on the same
/// object.
/// </summary>
public partial class TutorialManager : LevelManager
{
	/// <summary>
	/// Optional arrow pointing at the button a step asks for.
	/// </summary>
	public GameObject hintArrow;

	private TutorialGUIManager m_tutorialGui;
	private TutorialDialog m_dialogBox;
	private bool m_stepCompleted;
	private bool m_hintArrowVisible;
	private bool m_finishing;

	/// <summary>
	/// Shows the message of the running step.
	/// </summary>
	public TutorialDialog DialogBox
	{
		get { return m_dialogBox; }
	}

	public bool StepCompleted
	{
		get { return m_stepCompleted; }
		set { m_stepCompleted = value; }
	}

	public bool IsHintArrowVisible
	{
		get { return m_hintArrowVisible; }
	}

	protected override void Start()
	{
		m_tutorialGui = GetComponent<TutorialGUIManager>();
		m_dialogBox = new TutorialDialog(this);
		base.Start();
		// The tutorial starts on its intro, whatever the level would start on.
		currentGameState = Constants.GameStateType.Tutorial;
	}

	protected override void RegisterStates()
	{
		base.RegisterStates();
		RegisterTutorialSteps();
	}

	/// <summary>
	/// Adds the tutorial steps; written beside TutorialState.
	/// </summary>
	partial void RegisterTutorialSteps();

	/// <summary>
	/// The banner opens the tutorial and moves on to the first step when it has faded.
	/// </summary>
	public void BeginTutorial()
	{
		m_stepCompleted = false;
		if (!m_finishing)
		{
			m_tutorialGui.HideBanner();
			StartCoroutine(ResumeAfterIntro());
		}
	}

	/// <summary>
	/// The intro pauses time while its banner is up; the steps after it run in play time.
	/// </summary>
	private System.Collections.IEnumerator ResumeAfterIntro()
	{
		while (GetGameState() == Constants.GameStateType.Tutorial)
		{
			yield return null;
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// The tutorial message was closed: the level's buttons, held while it showed, take taps again.
	/// A step that opened the dialog for itself (the last one) has completed: the tutorial goes
	/// back to its intro state, which now ends it, marks it done in the save and leaves the level.
	/// The intro pauses time for its banner; with no banner the end runs in play time.
	/// </summary>
	public void MessageClosed()
	{
		GuiManager.SetFlagOn();
		if (m_dialogBox.IsOpen && m_stepCompleted)
		{
			m_dialogBox.IsOpen = false;
			m_finishing = true;
			SaveManager.Instance.Player.TutorialSeen = true;
			SaveManager.Instance.Player.IntroPlayed = true;
			ChangeGameState(Constants.GameStateType.Tutorial);
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// A step whose wait is over asks for its message; the step counts as done once the player
	/// has followed it.
	/// </summary>
	public void ChangeState(Constants.GameStateType pState)
	{
		m_stepCompleted = false;
		m_tutorialGui.ShowMessage(pState);
	}

	/// <summary>
	/// Shows the message of the given step, counted from the tutorial intro.
	/// </summary>
	public void ShowStep(int pStep)
	{
		m_tutorialGui.ShowMessage((Constants.GameStateType)((int)Constants.GameStateType.Tutorial + pStep));
	}

	/// <summary>
	/// Opens the how-to-play pages on top of the step.
	/// </summary>
	public void ShowTip(int pTip)
	{
		GuiManager.OpenTutorialGui();
	}

	public void ShowHintArrow()
	{
		SetHintArrowVisible(true);
	}

	public void HideHintArrow()
	{
		SetHintArrowVisible(false);
	}

	private void SetHintArrowVisible(bool pVisible)
	{
		m_hintArrowVisible = pVisible;
		if (hintArrow != null)
		{
			hintArrow.SetActive(pVisible);
		}
	}

	/// <summary>
	/// Sends in a step's zombies, one from each spawner arm in turn.
	/// </summary>
	public void SpawnZombies(int pCount)
	{
		SpawnZombiesTutorial spawner = GameObject.Find(StringTable.Get(6420)).GetComponent<SpawnZombiesTutorial>();
		for (int i = 0; i < pCount; i++)
		{
			spawner.SpawnZombie((PowerUpTier)(i % 8), ZombieKind.Zombie, Constants.PowerUpType.None, 0f);
		}
	}

	public void StopSpawning()
	{
		GameObject.Find(StringTable.Get(6420)).GetComponent<SpawnZombiesTutorial>().UpdateSpawnStop();
	}

	/// <summary>
	/// Tells the running step which power-up the player picked up.
	/// </summary>
	public void FirstWeaponGrab(Constants.PowerUpType pType)
	{
		GetStageData().OnStateMessage(pType.ToString());
	}
}

/// <summary>
/// The tutorial's message dialog, opened by a step for itself.
/// </summary>
public class TutorialDialog
{
	private TutorialManager m_manager;

	public TutorialDialog(TutorialManager pManager)
	{
		m_manager = pManager;
	}

	public bool IsOpen;

	public void Open()
	{
		bool lCompleted = m_manager.StepCompleted;
		m_manager.ChangeState(m_manager.GetGameState());
		m_manager.StepCompleted = lCompleted;
		IsOpen = true;
	}
}
