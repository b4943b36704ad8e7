using Gameplay;

/// <summary>
/// The cards panel; any of its buttons closes it.
/// </summary>
public class CardsGUIController : AnimatedTextBase
{
	public override void Action(string name)
	{
		if (name != null)
		{
			PageNavigator.Instance.Pop();
		}
	}
}
