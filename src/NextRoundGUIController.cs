using Gameplay;

/// <summary>
/// The panel shown between rounds; any of its buttons starts the next round (RespawnState has
/// already chosen its waves).
/// </summary>
public class NextRoundGUIController : AnimatedTextBase
{
	public override void Action(string name)
	{
		if (name != null)
		{
			PageNavigator.Instance.Pop();
			LevelManager.Instance.PlayerStats.StartNextRound();
			LevelManager.Instance.ChangeGameState(Constants.GameStateType.START_GAMEPLAY);
		}
	}
}
