/*
 * Runs a tutorial step that waits for a table duration and then either calls GoToState with its
 * own state value once no effect is playing, or queues a text hint for control scheme 0. A
 * matching power-up message refills one clip slot and switches the game state.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public sealed class AmmoRefillState : TutorialStepBase
    {
		public AmmoRefillState()
		{
			gameState = (Constants.GameStateType)ValueTable.GetInt(63687);
		}

		public override void OnEnter()
		{
	    	base.OnEnter();
			feedback.Hide();
			waitDuration = ValueTable.GetFloat(63659);
		}

		public override void OnExit()
		{
			base.OnExit();
			if (elapsedTime >= waitDuration)
			{
				if (!effectPlaying)
				{
					LevelManager.Instance.GuiManager.ToggleEnabled();
					GoToState(gameState);
				}
				else if (GameSettings.Instance.ControlScheme == 0)
				{
					// Checking the renderer keeps the hint from being queued again while one is on
					// screen.
					if (!feedback.renderer.enabled)
					{
						feedback.Enqueue(StringTable.Get(20002), Color.white, ValueTable.GetFloat(63663), ValueTable.GetInt(63667));
					}
				}
			}
		}

		public override void OnStateMessage(string searchString)
		{
            // The message is compared against the enum member's name via ToString, using an
            // ordinal, case-sensitive match. A null message throws because Equals is called on it.
            if (searchString.Equals(((Constants.PowerUpType)ValueTable.GetInt(63671)).ToString()))
			{
	            feedback.Hide();
				PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(63675)] = ValueTable.GetInt(63679);
				LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(63683));
			}
		}
    }
}
