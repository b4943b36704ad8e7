using Gameplay;

/// <summary>
/// The help panel of the objectives and tokens screen; any of its buttons closes it.
/// </summary>
public class ObjAndTokensHelpGUIController : AnimatedTextBase
{
	public override void Action(string name)
	{
		if (name != null)
		{
			PageNavigator.Instance.Pop();
		}
	}
}
