using System.Collections.Generic;
using Gameplay;
using UnityEngine;

static class Games
{
	/// <summary>
	/// A game in its own data folder, past the title tap and, on its first start, the name
	/// dialog: the menu is open.
	/// </summary>
	public static Program Menu(string dataPath, System.Action<string> output, bool online = false)
	{
		Program game = Pressed(dataPath, output, "1315", online);
		game.Run("type Ann");
		game.Frames(3);
		return game;
	}

	/// <summary>
	/// A game in its own data folder, booted, that has taken the main menu's ACTION.
	/// </summary>
	public static Program Pressed(string dataPath, System.Action<string> output, string action, bool online = false)
	{
		Engine.Output = output;
		Program game = new Program(dataPath);
		Engine.Online = online;
		game.Boot();
		game.Run("press MainMenuSceneLogic " + action);
		game.Frames(100);
		return game;
	}

	/// <summary>
	/// A game in its own data folder with the tutorial done: Play, then the round panel's
	/// button starts the first round.
	/// </summary>
	public static Program Level(string dataPath, System.Action<string> output)
	{
		Engine.Output = output;
		Program game = new Program(dataPath);
		game.Boot();
		SaveManager.Instance.Player.IntroPlayed = true;   // the tutorial done: Play leads to the level
		game.Run("press MainMenuSceneLogic 16639");
		game.Frames(100);
		game.Run("press RoundGUIController 1315");
		return game;
	}
}
