using Gameplay;

public partial class LevelGUIManager
{
	/// <summary>
	/// Between rounds: the game and the level as they stand are written out (the backup the menu's
	/// Continue and the shop's back restore), then the next-round panel opens.
	/// </summary>
	public void ShowRespawnMenu()
	{
		SaveManager.Instance.Player.LoadFromWorld();
		SaveManager.Instance.Level.Refresh();
		SaveManager.Instance.SaveAll();
		OpenNextRoundGui();
	}
}
