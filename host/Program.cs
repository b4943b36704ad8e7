using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part and no more. Builds the first scene, runs frames, turns typed
/// commands into input and prints what the screen would show.
/// </summary>
public class Program
{
	readonly Dictionary<string, DateTime> saved = new Dictionary<string, DateTime>();

	/// <summary>Set by tests: Random is seeded with it after the game has seeded it from the clock, so runs repeat.</summary>
	public static int? Seed;

	public static int Main(string[] args)
	{
		// "online": the phone has a network from the start, as when the game fetches its news.
		int file = args.Length > 0 && args[0] == "online" ? 1 : 0;
		TextReader input = args.Length > file ? new StreamReader(args[file]) : Console.In;
		Program game = new Program(Path.Combine(Directory.GetCurrentDirectory(), "save"));
		Engine.Online = file == 1;
		game.Boot();
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			if (!game.Run(line))
				break;
		Engine.Print("end");
		return 0;
	}

	public Program(string dataPath)
	{
		Directory.CreateDirectory(dataPath);
		// Save files are named by their table tokens, relative to the working folder.
		Directory.SetCurrentDirectory(dataPath);
		Engine.Reset(dataPath);
		// The game's news server: a news file shipped beside the host.
		Gameplay.GameConfig.ServerUrl = "file://" + Path.Combine(AppContext.BaseDirectory, "news.txt");
		// Each start is a new process in a phone: the game's own static state begins afresh.
		EnemyManager.enemies.Clear();
		Gameplay.GameData.Reset();
		Gameplay.Data.Catalog = new Gameplay.ShopCatalog();
		Gameplay.AudioPlayer.Notifier.Close();
		Gameplay.AudioPlayer.Notifier = new Gameplay.AudioNotifier();
		Engine.BuildSettings = Scenes.BuildOrder;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Concrete[typeof(Button)] = typeof(RectangleButton);
		foreach (string file in Directory.GetFiles(dataPath))
			saved[file] = File.GetLastWriteTimeUtc(file);
	}

	/// <summary>Loads the first scene and runs until the main menu has been up for a second.</summary>
	public void Boot()
	{
		Engine.Start(Scenes.Init);
		// The first frame starts Localizer, which seeds Random from the clock.
		Frames(1);
		if (Seed.HasValue)
			UnityEngine.Random.seed = Seed.Value;
		for (int i = 0; i < 300 && Application.loadedLevelName != Scenes.BuildOrder[1]; i++)
			Frames(1);
		Frames(30);
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Frame();
			ReportSaves();
		}
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "frames":
				Frames(int.Parse(words[1]));
				return true;
			case "press":
				GUIManager manager = Engine.Objects().Where(go => go.activeInHierarchy)
					.SelectMany(go => go.GetComponents<GUIManager>())
					.FirstOrDefault(m => m.GetType().Name == words[1] && m.enabled);
				if (manager == null)
					Engine.Print("no active " + words[1]);
				else if (!manager.IsInputEnabled)
					Engine.Print("locked " + words[1]);   // its buttons take no taps now
				else if (words.Length > 2 && Engine.Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Button>())
					.Any(b => b.Manager == manager && b.ActionName == words[2] && b.Selected))
					Engine.Print("locked " + words[1] + " " + words[2]);   // that button is switched off (Selected)
				else
					manager.Action(words.Length > 2 ? words[2] : "");
				break;
			case "touch":
				Engine.Touch(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "key":
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "type":
				Engine.Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : "");
				break;
			case "online":
				Engine.Online = words.Length > 1 && words[1] == "on";
				break;
			case "show":
				Show();
				return true;
			case "quit":
				return false;
			default:
				Engine.Print("unknown command " + words[0]);
				return true;
		}
		Frames(1);
		return true;
	}

	void Show()
	{
		// An object whose renderer is switched off is not on the screen.
		foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy && o.GetComponents<Renderer>().All(r => r.enabled)))
		{
			tk2dTextMesh text = go.GetComponents<tk2dTextMesh>().FirstOrDefault();
			tk2dBaseSprite sprite = go.GetComponents<tk2dBaseSprite>().FirstOrDefault();
			string spriteName = sprite != null && sprite.CurrentSprite != null ? sprite.CurrentSprite.name : "";
			// Pooled things (enemies, shots) show where they are and, when turned, their angle; a
			// turned gauge shows its angle.
			Vector3 p = go.transform.position;
			float angle = go.transform.rotation.eulerAngles.z;
			string turned = Math.Abs(angle) > 0.5f && Math.Abs(angle - 360f) > 0.5f ? string.Format(" turned {0:0}", angle) : "";
			string where = go.GetComponents<PoolObject>().Any(o => !string.IsNullOrEmpty(o.poolName)) ? string.Format(" at ({0:0.0}, {1:0.0})", p.x, p.y) + turned
				: !go.transform.root.GetComponents<PoolObject>().Any(o => !string.IsNullOrEmpty(o.poolName)) ? turned : "";
			Engine.Print(Engine.PathOf(go.transform) + (spriteName.Length > 0 ? " [" + spriteName + "]" : "") + where + (text != null ? ": " + text.text : ""));
		}
	}

	void ReportSaves()
	{
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
		{
			DateTime time = File.GetLastWriteTimeUtc(file);
			DateTime seen;
			if (!saved.TryGetValue(file, out seen) || seen != time)
			{
				saved[file] = time;
				Engine.Print("saved " + Path.GetFileName(file));
			}
		}
	}
}
