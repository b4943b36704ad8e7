using UnityEngine;
using Gameplay;

public class ExitMessage : MenuItem {

	protected override void OnFirstAction()
	{
        // Stores a preference flag when the player confirms leaving the app.
        Preferences.Instance.SetBool(StringTable.Get(3116), ValueTable.GetInt(3340) != 0);
	}

    protected override void OnSecondAction()
    {
    }
}
