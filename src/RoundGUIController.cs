using Gameplay;

/// <summary>
/// The round panel shown when a level starts or is restored; any of its buttons starts play.
/// </summary>
public class RoundGUIController : AnimatedTextBase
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
