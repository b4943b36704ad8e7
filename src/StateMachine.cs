using System.Collections.Generic;
using Gameplay;

/// <summary>
/// Holds the level states by type and the one that is running. Changing state runs the leaving
/// state's OnUpdate, then the new state's OnEnter; the level ticks the running state's OnExit
/// every frame.
/// </summary>
public class StateMachine
{
	private Dictionary<Constants.GameStateType, GameStateBase> m_states = new Dictionary<Constants.GameStateType, GameStateBase>();
	private GameStateBase m_currentState;

	public void AddState(Constants.GameStateType pType, GameStateBase pState)
	{
		m_states[pType] = pState;
	}

	/// <summary>
	/// A type with no registered state leaves the running state as it is and returns false.
	/// </summary>
	public bool ChangeGameState(Constants.GameStateType pType)
	{
		GameStateBase lNextState;
		if (!m_states.TryGetValue(pType, out lNextState))
		{
			return false;
		}

		if (m_currentState != null)
		{
			m_currentState.OnUpdate();
		}

		// Set before OnEnter, so the entered state already reports itself as the current one.
		m_currentState = lNextState;
		m_currentState.OnEnter();
		return true;
	}

	/// <summary>
	/// NONE (0) until the first state has been entered.
	/// </summary>
	public Constants.GameStateType GetGameState()
	{
		if (m_currentState == null)
		{
			return Constants.GameStateType.NONE;
		}
		return m_currentState.GetGameState();
	}

	public GameStateBase GetStageData()
	{
		return m_currentState;
	}
}
