/*
 * Runs a tutorial step that counts touch releases after a wait and changes the game state once
 * enough have been counted. OnEnter resets the counter and held flag. OnExit does the counting,
 * which runs only while an effect is playing and Time.timeScale matches a table value. IsTouching
 * turns the two-sided touch lookup into a yes/no answer, with _cachedPosition carrying the last
 * location between calls.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class SwipeInputState : TutorialStepBase
    {
		private int _swipeCount;
		private bool _touchHeld;
		/// <summary>
		/// Set by the field initializer before the constructor body runs, and never reset by
		/// OnEnter.
		/// </summary>
		private int _swipesNeeded = ValueTable.GetInt(63775);
		private Vector2 _cachedPosition = Vector2.zero;

		public SwipeInputState()
		{
			gameState = (Constants.GameStateType)ValueTable.GetInt(63779);
		}

		public override void OnEnter()
		{
	    	base.OnEnter();
			_swipeCount = ValueTable.GetInt(63691);
			_touchHeld = ValueTable.GetInt(63695) != 0;
			waitDuration = ValueTable.GetFloat(63699);
			playersRoot = GameObject.Find(StringTable.Get(67));
			SetPlayersActive(ValueTable.GetInt(63703) != 0);
		}

		public override void OnExit()
		{
			base.OnExit();
			if (elapsedTime >= waitDuration)
			{
				// Checked before this call's counting, so a swipe counted below takes effect on a
				// later call.
				if (_swipeCount >= _swipesNeeded)
				{
					LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(63707));
				}
				else if (!effectPlaying)
				{
					GoToState(gameState);
				}
				else
				{
					if (GameSettings.Instance.ControlScheme == 0)
					{
						if (!feedback.renderer.enabled)
						{
							feedback.Enqueue(StringTable.Get(20055), Color.white, ValueTable.GetFloat(63711), ValueTable.GetInt(63715));
							// Returning here skips touch tracking, so no swipe is counted in a
							// call that queues the hint.
							return;
						}
					}
					if (Time.timeScale == ValueTable.GetFloat(63719))
					{
						if (IsTouching())
						{
							_touchHeld = ValueTable.GetInt(63723) != 0;
						}
						else if (_touchHeld)
						{
							_touchHeld = ValueTable.GetInt(63727) != 0;
							_swipeCount += ValueTable.GetInt(63731);
						}
					}
				}
			}
		}

		private bool IsTouching()
        {
			bool result = ValueTable.GetInt(63735) != 0;
			var cachedCenter = new Vector2(ValueTable.GetFloat(63739), ValueTable.GetFloat(63743));
			cachedCenter = GameSettings.Instance.GetTouchLocation((Side)ValueTable.GetInt(63747), _cachedPosition, LevelManager.Instance.LevelCenter, LayerSettings.UiCamera);
			// A NaN x marks no touch on the first side, so the other side is tried next.
			if (float.IsNaN(cachedCenter.x))
			{
				cachedCenter = GameSettings.Instance.GetTouchLocation((Side)ValueTable.GetInt(63751), _cachedPosition, LevelManager.Instance.LevelCenter, LayerSettings.UiCamera);
			}
			_cachedPosition = cachedCenter;
			if (!GameSettings.Instance.IsTouchOnSide((Side)ValueTable.GetInt(63755), cachedCenter, LevelManager.Instance.LevelCenter, LayerSettings.UiCamera))
			{
				if (!GameSettings.Instance.IsTouchOnSide((Side)ValueTable.GetInt(63759), cachedCenter, LevelManager.Instance.LevelCenter, LayerSettings.UiCamera))
				{
					cachedCenter = new Vector2(ValueTable.GetFloat(63763), ValueTable.GetFloat(63767));
				}
			}
			if (!float.IsNaN(cachedCenter.x))
			{
				result = ValueTable.GetInt(63771) != 0;
			}
			return result;
		}
    }
}
