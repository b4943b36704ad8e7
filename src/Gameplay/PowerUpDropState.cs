/*
 * Shows a prompt when the step is entered. When the expected state message arrives, it drops a
 * pooled power-up at the position stored earlier through SetSpawnPosition, then turns the GUI flag
 * on and changes the game state.
 */
using UnityEngine;

namespace Gameplay {
	public sealed class PowerUpDropState : TutorialStepBase {
		private Vector2 spawnPosition = Vector2.zero;
		
		public PowerUpDropState() {
			gameState = (Constants.GameStateType)ValueTable.GetInt(63387);
		}
		
		public override void OnEnter() {
			base.OnEnter();
			feedback.Show(StringTable.Get(19737), Color.white, ValueTable.GetFloat(63367));
			((TutorialManager)LevelManager.Instance).ShowTip(ValueTable.GetInt(63371));
		}
		
		/// <summary>
		/// If this is never called, the drop uses the field's initial Vector2.zero for x and y.
		/// </summary>
		public void SetSpawnPosition(Vector2 position) {
			spawnPosition = position;
		}
		
		public override void OnStateMessage(string message) {
			if (message.Equals(StringTable.Get(19710))) {
				feedback.Hide();
				GameObject drop = PoolManager.Spawn(StringTable.Get(7500));
				// When no drop is spawned, its setup is skipped, but the flag and the game state
				// below still change.
				if (drop != null) {
					drop.GetComponent<Button>().Manager = LevelManager.Instance.GuiManager;
					drop.transform.position = new Vector3(spawnPosition.x, spawnPosition.y, ValueTable.GetFloat(63375));
					drop.GetComponent<PowerUpDropMovement>().StartDrop();
					drop.GetComponent<PowerUpLife>().enabled = ValueTable.GetInt(63379) != 0;
				}
				LevelManager.Instance.GuiManager.SetFlagOn();
				LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(63383));
			}
		}
	}
}
