using Gameplay;

/// <summary>
/// The tutorial's message dialog. It only informs: MenuItem.Action closes it after either button.
/// </summary>
public class TutorialMessage : MenuItem
{
	protected override void OnFirstAction()
	{
	}

	protected override void OnSecondAction()
	{
	}
}
