using Gameplay;

/// <summary>
/// The panel shown between rounds; any of its buttons goes on with the next round.
/// </summary>
public class NextRoundGUIController : AnimatedTextBase
{
	public override void Action(string name)
	{
		if (name != null)
		{
			PageNavigator.Instance.Pop();
			LevelManager.Instance.ChangeGameState(Constants.GameStateType.START_GAMEPLAY);
		}
	}
}
