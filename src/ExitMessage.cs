using UnityEngine;
using Gameplay;

public class ExitMessage : MenuItem {

	protected override void OnFirstAction()
	{
        // Loads the exit scene when the player confirms leaving the app.
        Preferences.Instance.LoadScene(StringTable.Get(3116), ValueTable.GetInt(3340) != 0);
	}

    protected override void OnSecondAction()
    {
    }
}
