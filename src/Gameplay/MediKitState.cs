/*
 * Runs the tutorial step that teaches using a medi-kit. OnEnter sets up particles, timers,
 * zombies, the medi-kit count and HUD highlighting. OnExit then reacts to the kit counter and the
 * player's health. While kits stay above the threshold, the step advances only once health has
 * dropped to the set fraction of MaxHealth. Once kits fall to or below it, the effects are torn
 * down and a timer leads to the next game state.
 */
using UnityEngine;

namespace Gameplay {
	public sealed class MediKitState : TutorialStepBase {
		private ParticleSystem healParticles;
		
		public MediKitState() {
			gameState = (Constants.GameStateType)ValueTable.GetInt(63459);
		}
		
		public override void OnEnter() {
			base.OnEnter();
			feedback.Hide();
			healParticles = GameObject.Find(StringTable.Get(19788)).transform.particleSystem;
			waitDuration = ValueTable.GetFloat(63391);
			fadeDuration = ValueTable.GetFloat(63395);
			pageIndex = ValueTable.GetInt(63399);
			zombieCount = ValueTable.GetInt(63403);
			((TutorialManager)LevelManager.Instance).SpawnZombies(zombieCount);
			PlayerController.Instance.AddMediKits(ValueTable.GetInt(63407) - PlayerController.Instance.MediKitCounter);
			LevelManager.Instance.Hud.SetControlsVisible();
			LevelManager.Instance.Hud.SetMediKitButtonHighlighted(ValueTable.GetInt(63411) != 0);
			LevelManager.Instance.Hud.SetMediKitCounterVisible(ValueTable.GetInt(63415) != 0);
			ToggleHighlight();
			((TutorialManager)LevelManager.Instance).ShowTip(ValueTable.GetInt(63419));
		}
		
		public override void OnExit() {
			base.OnExit();
			if (PlayerController.Instance.MediKitCounter > ValueTable.GetInt(63423)) {
				// For example, MaxHealth 100 with a divisor of 2 means CurrentHealth must be 50 or
				// less; above that, nothing happens on this call.
				if (LevelManager.Instance.PlayerHealth.CurrentHealth <= LevelManager.Instance.PlayerHealth.MaxHealth / ValueTable.GetInt(63427)) {
					if (effectPlaying == false) {
						GoToState(gameState);
						LevelManager.Instance.GuiManager.SetFlagOff();
						CompleteStep();
						((TutorialManager)LevelManager.Instance).ShowHintArrow();
						PageNavigator.Instance.ZoomLevel = ColorPalette.HighlightWidth;
					}
					else {
						if (GameSettings.Instance.ControlScheme == 0) {
							if (feedback.renderer.enabled == false) {
								feedback.Enqueue(StringTable.Get(19815), Color.white, ValueTable.GetFloat(63431), ValueTable.GetInt(63435));
								LevelManager.Instance.Hud.SetMediKitButtonHighlighted(ValueTable.GetInt(63439) != 0);
							}
						}
						if (healParticles.isPlaying == false) {
							healParticles.Play();
						}
					}
				}
			}
			else {
				if (healParticles.isPlaying) {
					if (PageNavigator.Instance.ZoomLevel != ValueTable.GetFloat(63443)) {
						healParticles.Stop();
						// This is the second ToggleHighlight call, matching the one made in
						// OnEnter.
						ToggleHighlight();
						((TutorialManager)LevelManager.Instance).HideHintArrow();
						PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(63447);
						feedback.Hide();
						// Returning here skips the timer below, so the countdown begins only on a
						// later call after the effects are torn down.
						return;
					}
				}
				// elapsedTime grows by the frame time on each call that reaches this point, until
				// it passes the table limit.
				elapsedTime += Time.deltaTime;
				if (elapsedTime > ValueTable.GetFloat(63451)) {
					CompleteStep();
					LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(63455));
				}
			}
		}
		
		public override void OnUpdate() {
			base.OnUpdate();
		}
	}
}
