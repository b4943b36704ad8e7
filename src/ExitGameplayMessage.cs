/*
 * Menu item whose first action, only in a configured game state, reloads the primary save, resets
 * checkpoints and loads another scene; the second does nothing.
 */
using UnityEngine;
using Gameplay;

public class ExitGameplayMessage : MenuItem 
{
	protected override void OnFirstAction()
	{
		if ((int)LevelManager.Instance.GetGameState() == ValueTable.GetInt(3332))
        {
            SaveManager.Instance.LoadPrimary();
            SaveManager.Instance.Player.SaveToWorld();
            CheckpointManager.Instance.ResetCheckpoints();
            Preferences.Instance.LoadScene(StringTable.Get(352), ValueTable.GetInt(3336) != 0);
		}
	}

    protected override void OnSecondAction()
    {
    }
}
