/*
 * Runs the tutorial step that teaches the explosion action. OnEnter finds the overlay and the
 * explosion particle object, then sets the timers, start page, zombie count, zoom, explosion count
 * and HUD visibility. OnExit checks the step's progress only once elapsedTime reaches
 * waitDuration. OnStateMessage moves pageIndex back when its message arrives.
 */
using UnityEngine;

namespace Gameplay {
	public sealed class ExplosionState : TutorialStepBase {
		private ParticleSystem explosionParticles;
		
		public ExplosionState() {
			gameState = (Constants.GameStateType)ValueTable.GetInt(63287);
		}
		
		public override void OnEnter() {
			base.OnEnter();
			overlay = GameObject.Find(StringTable.Get(2978));
			explosionParticles = GameObject.Find(StringTable.Get(19616)).transform.particleSystem;
			waitDuration = ValueTable.GetFloat(63219);
			fadeDuration = ValueTable.GetFloat(63223);
			pageIndex = GetStartPage();
			zombieCount = ValueTable.GetInt(63227);
			((TutorialManager)LevelManager.Instance).SpawnZombies(zombieCount);
			PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(63231);
			// The argument is a table value minus the current ExplosionCounter, so the added
			// amount brings the counter to that value whatever the player held before; for
			// example, a target of 3 with 1 held passes 2.
			PlayerController.Instance.AddExplosions(ValueTable.GetInt(63235) - PlayerController.Instance.ExplosionCounter);
			LevelManager.Instance.Hud.SetExplosionCounterVisible(ValueTable.GetInt(63239) != 0);
			LevelManager.Instance.Hud.SetControlsVisible(ValueTable.GetInt(63243) != 0);
			LevelManager.Instance.Hud.SetPauseButtonVisible(ValueTable.GetInt(63247) != 0);
		}
		
		public override void OnExit() {
			base.OnExit();
			if (elapsedTime >= waitDuration) {
				// With no effect playing, the step finishes: it shows the hint arrow, clears the
				// GUI flag and enters the step's own gameState.
				if (effectPlaying == false) {
					CompleteStep();
					((TutorialManager)LevelManager.Instance).ShowHintArrow();
					LevelManager.Instance.GuiManager.SetFlagOff();
					GoToState(gameState);
				}
				else if (PlayerController.Instance.ExplosionCounter > ValueTable.GetInt(63251)) {
					// The prompt, highlight and particles start only while the feedback renderer
					// is hidden and no page is open, so they are not queued again on every call.
					if (feedback.renderer.enabled == false) {
						if (PageNavigator.Instance.HasCurrentPage == false) {
							feedback.Enqueue(StringTable.Get(19653), Color.white, ValueTable.GetFloat(63255), ValueTable.GetInt(63259));
							LevelManager.Instance.Hud.SetExplosionButtonHighlighted(ValueTable.GetInt(63263) != 0);
							explosionParticles.Play();
							PageNavigator.Instance.ZoomLevel = ColorPalette.HighlightWidth;
						}
					}
				}
				else {
					if (explosionParticles.isPlaying) {
						explosionParticles.Stop();
						PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(63267);
						Time.timeScale = ValueTable.GetFloat(63271);
						((TutorialManager)LevelManager.Instance).StepCompleted = ValueTable.GetInt(63275) != 0;
					}
					// This game-state change runs whenever the counter is at or below the
					// threshold, whether or not the particles were still playing.
					LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(63279));
				}
			}
		}
		
		public override void OnStateMessage(string message) {
			if (message.Equals(StringTable.Get(19710))) {
				pageIndex = pageIndex - ValueTable.GetInt(63283);
			}
		}
	}
}
