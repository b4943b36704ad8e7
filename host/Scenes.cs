using System;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

/// <summary>
/// The scene table: each scene the game loads, with its root objects and the components on them,
/// as the game's code requires. Build order gives the indexes LoadLevel(int) uses.
/// </summary>
public static class Scenes
{
	public const string Init = "Init";

	public static readonly string[] BuildOrder = { Init, StringTable.Get(352) };

	static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
	{
		{ Init, BuildInit },
		{ StringTable.Get(352), BuildMainMenu },
	};

	public static bool Has(string name)
	{
		return table.ContainsKey(name);
	}

	public static void Build(string name)
	{
		Action build;
		if (table.TryGetValue(name, out build))
			build();
		else
			Engine.Print("no scene " + name + " in the scene table");
	}

	// The persistent object comes first: SaveManager.Start builds the snapshot that
	// InitSceneLogic.Start reads.
	static void BuildInit()
	{
		Root("Singletons", typeof(SaveManager), typeof(PlayerController), typeof(Localizer2), typeof(Localizer),
			typeof(AnalyticsManager), typeof(ContentLoader), typeof(GameSettings), typeof(PageNavigator),
			typeof(CheckpointManager), typeof(Preferences));
		Root("InitScene", typeof(InitSceneLogic));
	}

	// The menu's pages are scene objects of their own, started before the menu hides them.
	static void BuildMainMenu()
	{
		Root(StringTable.Get(3018), typeof(TutorialGUIController));
		Root(StringTable.Get(4669), typeof(WelcomeBackGUIController));
		Root(StringTable.Get(16440), typeof(InsertNameGUIController));
		Root(StringTable.Get(16473), typeof(LanguageGUIController));
		Root(StringTable.Get(16502), typeof(ExitMessage));
		Root(StringTable.Get(16523), typeof(NewsMessage));
		Root(StringTable.Get(16544), typeof(InternetConnectionMessage));
		Root(StringTable.Get(22457), typeof(BgLightEffect));
		Root("MainMenuScene", typeof(MainMenuSceneLogic));
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}
}
