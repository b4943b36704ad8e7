/*
 * Runs the opening tutorial state, then registers one step object for each tutorial game-state
 * key. On entering, the state starts the tutorial on the level manager, freezes scaled time,
 * clears its two flags and shows a feedback sprite. Each OnExit compares elapsedTime with
 * fractions of waitDuration. The first qualifying exit plays the intro effect, and a later one
 * completes the tutorial. Completion copies saved profile values into the live player, saves,
 * resets checkpoints and player state, and reloads the Tutorial scene.
 */
namespace Gameplay {
  using UnityEngine;

  public sealed class TutorialState : TutorialStepBase {
    private bool tutorialFinished;
    private bool introPlayed;

    public TutorialState() {
      gameState = Constants.GameStateType.Tutorial;
    }

    public override void OnEnter() {
      base.OnEnter();

      ((TutorialManager)LevelManager.Instance).BeginTutorial();

      // A timeScale of 0 stops scaled time for the whole game until other code sets it again.
      Time.timeScale = 0;
      waitDuration = 3f;

      tutorialFinished = false;
      introPlayed = false;

      feedback.Show("UI_AMBA_Sheet.png", Color.white, 0.5f);
    }

    public override void OnExit() {
      base.OnExit();

      // With waitDuration 3 the intro threshold is 1 second and completion needs 3 seconds. The
      // early return means one exit never does both, so an exit at 3.5 seconds with no intro yet
      // only plays the intro.
      if (elapsedTime >= waitDuration / 3f) {
        if (!introPlayed) {
          introPlayed = true;
          LevelManager.Instance.PlayIntroEffect();
          return;
        }
      }

      if (elapsedTime >= waitDuration) {
        // The flag limits completion to once per OnEnter, because OnEnter is the only place that
        // clears it.
        if (!tutorialFinished) {
          tutorialFinished = true;
          CompleteTutorial();
        }
      }
    }

    public override void OnUpdate() {
      base.OnUpdate();
    }

    private void CompleteTutorial() {
      // Profile Achievements[0] feeds inventory slot 0, and Achievements[2] feeds slot 1.
      PlayerController.Instance.InventoryCounts[0] = PlayerProfile.Achievements[0];
      PlayerController.Instance.InventoryCounts[1] = PlayerProfile.Achievements[2];
      PlayerController.Instance.Rank = PlayerProfile.Rank;
      PlayerController.Instance.Experience = PlayerProfile.Experience;
      PlayerController.Instance.RandomSeed = PlayerProfile.SaveVersion;
      // Passes the gap between profile and live counts, so Lives 5 with a counter of 2 gives 3,
      // and a counter above the profile value gives a negative argument.
      PlayerController.Instance.AddMediKits(PlayerProfile.Lives - PlayerController.Instance.MediKitCounter);
      PlayerController.Instance.AddExplosions(PlayerProfile.Gems - PlayerController.Instance.ExplosionCounter);

      // The loop is bounded by CurrentAmmoClips, so Upgrades needs at least that many entries or
      // the index is out of range.
      for (int i = 0; i < PlayerController.Instance.CurrentAmmoClips.Length; i += 1)
        PlayerController.Instance.CurrentAmmoClips[i] = PlayerProfile.Upgrades[i];

      PlayerController.Instance.NamedCounters.Clear();

      // Marked dirty, and the restored values are captured before SavePrimary writes them.
      SaveManager.Instance.Player.IsDirty = true;
      SaveManager.Instance.Player.LoadFromWorld();
      SaveManager.Instance.SavePrimary();

      CheckpointManager.Instance.ResetCheckpoints();

      // The reset runs after SavePrimary, so the save holds the restored values rather than the
      // reset ones.
      PlayerController.Instance.ResetState();

      Preferences.Instance.LoadScene("Tutorial", true);
    }
  }
}

public partial class TutorialManager {
  /// <summary>
  /// Each AddState call ties a game-state key to a new step instance that the state machine runs
  /// for that key.
  /// </summary>
  partial void RegisterTutorialSteps() {
    gameStateMachine.AddState(Constants.GameStateType.Tutorial, new Gameplay.TutorialState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_BREAK_GATE_STATE, new Gameplay.EffectTutorialStep());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_SWIPE_STATE, new Gameplay.SwipeInputState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_AMMO_HUD_STATE, new Gameplay.AmmoHudState());
    // The ammo grab reaches the step only in START_GAMEPLAY (LevelGUIManager), so the refill step
    // stands in for gameplay here.
    gameStateMachine.AddState(Constants.GameStateType.START_GAMEPLAY, new Gameplay.AmmoRefillState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_SHOOT_STATE, new Gameplay.TutorialSequence());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_MEDIKIT_STATE, new Gameplay.MediKitState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_EXPLOSION_STATE, new Gameplay.ExplosionState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_POWER_UP_STATE, new Gameplay.PowerUpDropState());
    gameStateMachine.AddState(Constants.GameStateType.TUTORIAL_AMMO_RESTORE_STATE, new Gameplay.AmmoRestoreState());
  }
}
