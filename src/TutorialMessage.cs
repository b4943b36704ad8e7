using Gameplay;

/// <summary>
/// The tutorial's message dialog. MenuItem.Action closes it after either button; closing it tells
/// the tutorial, whose last step waits for it.
/// </summary>
public class TutorialMessage : MenuItem
{
	protected override void OnFirstAction()
	{
		((TutorialManager)LevelManager.Instance).MessageClosed();
	}

	protected override void OnSecondAction()
	{
		((TutorialManager)LevelManager.Instance).MessageClosed();
	}
}
