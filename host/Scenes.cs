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
		{ StringTable.Get(3116), BuildExit },
		{ StringTable.Get(2651), BuildShop },
		{ StringTable.Get(1198), BuildCredits },
		{ StringTable.Get(16159), BuildRecords },
		{ StringTable.Get(17179), BuildLevel },
		// A new player's first Play (the intro flag unset; only the tutorial's end sets it): the
		// tutorial level, the one scene LevelGUIManager lets use the medikit and bomb outside gameplay.
		{ StringTable.Get(3579), BuildTutorial },
		// TutorialState.CompleteTutorial's last step; no code names its content: the menu, where
		// Play now leads past the tutorial.
		{ "Tutorial", BuildMainMenu },
		// The pause menu's retry (MenuState) resets the level's save and loads it again under this name.
		{ StringTable.Get(13528), BuildLevel },
		{ LevelGUIManager.GameOverScene, BuildGameOver },
	};

	public static bool Has(string name)
	{
		return table.ContainsKey(name);
	}

	public static void Build(string name)
	{
		Action build;
		if (table.TryGetValue(name, out build))
		{
			// Each scene has its own page navigator and input lock: neither is kept across a load.
			Root("Navigator", typeof(GameSettings), typeof(PageNavigator));
			build();
		}
		else
			Engine.Print("no scene " + name + " in the scene table");
	}

	// The persistent object comes first: SaveManager.Start builds the snapshot that
	// InitSceneLogic.Start reads.
	static void BuildInit()
	{
		Root("Singletons", typeof(SaveManager), typeof(PlayerController), typeof(Localizer2), typeof(Localizer),
			typeof(AnalyticsManager), typeof(ContentLoader), typeof(CheckpointManager), typeof(Preferences));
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

	// The shop's inspector prefabs: an item button with its info panel, and a category header.
	static void BuildShop()
	{
		Root(StringTable.Get(3556), typeof(ShopMessage));
		ShopGUIController shop = Root("BuyGemsPopupManager", typeof(ShopGUIController), typeof(ScrollArea),
			typeof(ShoppingRecommender)).GetComponent<ShopGUIController>();
		shop.itemPrefab = Prefab("ShopItem", typeof(GUIItem), typeof(GuiItemInfo));
		shop.headerPrefab = Prefab("ShopHeader", typeof(GUIHeader));
		shop.ColumnSpacing = 40;
		shop.PurchaseTimeout = 10f;
		Scroll(shop);
	}

	// The credits: one scrolling list whose name buttons open links.
	static void BuildCredits()
	{
		Scroll(Root("CreditsScene", typeof(CreditsGUIController), typeof(ScrollArea)).GetComponent<CreditsGUIController>());
	}

	// The records list, and an entry's detail view: a scroll area of its own that the screen finds
	// by name as it wakes. The list's first child is its view, shown while no detail is open.
	static void BuildRecords()
	{
		ScrollArea detail = Root(StringTable.Get(17190), typeof(ScrollArea)).GetComponent<ScrollArea>();
		RecordsSceneLogic records = Root("RecordsScene", typeof(RecordsSceneLogic), typeof(ScrollArea)).GetComponent<RecordsSceneLogic>();
		Child(records.gameObject, "RecordsList", Vector3.zero);
		Scroll(records);
		Scroll(detail, records);
	}

	// The game-over page: "Emisora" inside the scene art that the high-score message turns off;
	// that message's object carries the scene logic (HighScoreMessage looks it up there).
	static void BuildGameOver()
	{
		Child(Root("GameOverScene"), "Emisora", Vector3.zero, typeof(GameOverGUIController));
		Root("HighScoreMessage", typeof(GameOverSceneLogic), typeof(HighScoreMessage));
	}

	// A ScrollArea's inspector values: the manager whose input it follows, and a gentle glide.
	static void Scroll(GUIManager manager)
	{
		Scroll(manager.GetComponent<ScrollArea>(), manager);
	}

	static void Scroll(ScrollArea scroll, GUIManager manager)
	{
		scroll.GuiManagerRef = manager;
		scroll.Damping = 2f;
		scroll.Deceleration = 2f;
		scroll.DeadZone = 0.5f;
	}

	// An inspector prefab: an asset object (never active, never found) with the components listed.
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = (GameObject)Resources.Load(name);
		foreach (Type type in components)
			if (prefab.GetComponent(type) == null)
				prefab.AddComponent(type);
		return prefab;
	}

	// The exit scene only quits (ExitMessage's confirm loads it).
	static void BuildExit()
	{
		Root("ExitScene", typeof(ExitSceneLogic));
	}

	// The level: the player stands at the centre and the spawner's eight arms ring it, off screen.
	// "Base" must exist or LevelManager.Awake leaves for "BankCreator".
	static void BuildLevel()
	{
		BuildLevel(typeof(LevelManager), typeof(SpawnZombies));
	}

	// The tutorial level: the level with the tutorial's manager, GUI and spawner, and its two
	// message panels.
	static void BuildTutorial()
	{
		BuildLevel(typeof(TutorialManager), typeof(SpawnZombiesTutorial)).AddComponent<TutorialGUIManager>();
		Root("Tutorial_Message", typeof(TutorialMessage));
		Root("TutorialBanner", typeof(TutorialBannerGUIController), typeof(FXPlayer));
	}

	static GameObject BuildLevel(Type manager, Type spawnerType)
	{
		// The level starts first: the others' Start reach its HUD.
		GameObject level = Root("LevelManager", manager, typeof(HUDManager), typeof(FXPlayer));
		Root("Base");
		// The bomb's blast (before the Armory, whose Awake finds it): it spreads from the centre
		// over a second, hitting what it reaches for 10 each frame, and is put away after 2 s.
		Explosion blast = Root("Explosion", typeof(Explosion), typeof(FXPlayer)).GetComponent<Explosion>();
		blast.Duration = 1f;
		blast.Damage = 10;
		blast.DeactivateTime = 2f;
		GameObject player = Root("PlayerSlider", typeof(PlayerLife), typeof(Armory));
		// The tk2d camera sits at the world origin, 1 px = 1 unit (bullets leave past its screen
		// extents), so the level stands at the screen's centre: a touch at a point is that point.
		level.transform.position = player.transform.position = new Vector3(400f, 240f, 0f);
		// The two shooters (players root "67"), one each side of the centre, each guarding its half.
		GameObject players = Root(StringTable.Get(67));
		players.transform.position = level.transform.position;
		Child(players, StringTable.Get(9292), new Vector3(-0.5f, 0f, 0f), typeof(PlayerShoots), typeof(PlayerInput));
		Child(players, StringTable.Get(9315), new Vector3(0.5f, 0f, 0f), typeof(PlayerShoots), typeof(PlayerInput));
		Child(player, "SlotLeft", new Vector3(-0.5f, 0f, 0f));
		Child(player, "SlotRight", new Vector3(0.5f, 0f, 0f));
		// The panels are on the scene from the start: each starts before the level GUI hides it.
		GameObject gui = Root("LevelGUI");
		Child(gui, "DefibrillatorPanel", Vector3.zero, typeof(DefibrillatorGUIController));
		Child(gui, "DefibrillatorHelpPanel", Vector3.zero, typeof(DefibrillatorHelpGUIController));
		Child(gui, "RoundPanel", Vector3.zero, typeof(RoundGUIController));
		Child(gui, "NextRoundPanel", Vector3.zero, typeof(NextRoundGUIController));
		Child(gui, "ObjAndTokensPanel", Vector3.zero, typeof(ObjectivesAndTokensGUIController));
		Child(gui, "ObjAndTkensHelpPanel", Vector3.zero, typeof(ObjAndTokensHelpGUIController));
		Child(gui, "CardsPanel", Vector3.zero, typeof(CardsGUIController));
		Child(gui, "PausePanel", Vector3.zero, typeof(PauseGUIController));
		Child(gui, "WeaponSelectorPanel", Vector3.zero, typeof(WeaponSelectorGUIController));
		Child(gui, "TutorialPanel", Vector3.zero, typeof(TutorialGUIController));
		Child(Root("WindowManager"), "ExitGameplayMessage", Vector3.zero, typeof(ExitGameplayMessage));
		Root("FeedbackMessage", typeof(FeedbackMessage));
		gui.AddComponent<LevelGUIManager>();
		Child(level, "WavesManager", Vector3.zero, typeof(WavesManager));
		GameObject spawner = Child(level, StringTable.Get(6420), Vector3.zero, spawnerType, typeof(WavesManager));
		// Clockwise from the top; arms 3 and 7 are the left and right sides, which SpawnZombies
		// spreads up and down (the others sideways).
		for (int i = 0; i < 8; i++)
		{
			float angle = Mathf.PI / 2f - i * Mathf.PI / 4f;
			Child(spawner, "SpawnArm_" + (i + 1), new Vector3(10f * Mathf.Cos(angle), 7f * Mathf.Sin(angle), 0f));
		}
		LevelPrefabs();
		return level;
	}

	// The enemy prefabs PoolManager.Spawn loads by pool name (SpawnZombies.GetSpawnLabel): each kind's
	// scripts, its sprite and a trigger box that bullets hit, and its inspector numbers: a hit of
	// 15 every 1.5 s (the player has 100 health and a 25 shield, so a few zombies down him in
	// seconds); the fat one hits harder and slower, the runner lighter and faster.
	static void LevelPrefabs()
	{
		Enemy(9638, ZombieKind.Zombie, 15, 1.5f, typeof(Life), typeof(ZombieMovement), typeof(ZombieAttack), typeof(ZombieDeath));
		Enemy(9651, ZombieKind.Zombie2, 15, 1.5f, typeof(Life), typeof(Zombie2Movement), typeof(Zombie2Attack), typeof(Zombie2Death));
		Enemy(9666, ZombieKind.Zombie3, 15, 1.5f, typeof(Life), typeof(Zombie3Movement), typeof(Zombie3Attack), typeof(Zombie3Death));
		Enemy(9681, ZombieKind.Zombie4, 15, 1.5f, typeof(Life), typeof(Zombie4Movement), typeof(Zombie4Attack), typeof(Zombie4Death));
		Enemy(9696, ZombieKind.Zombie5, 15, 1.5f, typeof(Life), typeof(Zombie5Movement), typeof(Zombie5Attack), typeof(Zombie5Death));
		Enemy(1271, ZombieKind.Fat, 25, 2f, typeof(FatLife), typeof(FatMovement), typeof(FatAttack), typeof(FatDeath));
		Enemy(1284, ZombieKind.Runner, 10, 1f, typeof(RunnerLife), typeof(RunnerMovement), typeof(RunnerAttack), typeof(RunnerDeath));
		Enemy(1297, ZombieKind.Jumper, 10, 1f, typeof(JumperLife), typeof(JumperMovement), typeof(JumperAttack), typeof(JumperDeath));
		// The jumper's shot (ShootingState) flies at 6 units a second; it fires on the third of the
		// four frames of its shoot clip, the art's frame list this stands in for.
		GameObject shot = Prefab("JumperBullet", typeof(JumperBullet), typeof(FXPlayer), typeof(tk2dSprite), typeof(Renderer), typeof(ParticleSystem),
			typeof(EnemyBulletDissipationLogic));
		shot.GetComponent<JumperBullet>().speed = 6;
		// Its trail is a one-second burst that does not loop: once it has died away,
		// EnemyBulletDissipationLogic puts a shot that missed back in the pool.
		shot.GetComponent<ParticleSystem>().loop = false;
		shot.GetComponent<ParticleSystem>().duration = 1f;
		tk2dAnimatedSprite.ClipFrames["jumper_shoot"] = new[] { "jumper_atk_miral_0002", "jumper_atk_miral_0003", "jumper_atk_miral_0004", "jumper_atk_miral_0005" };
		// The player's shots (pool names are the ProjectileTypes names): a sprite with a plain box
		// (the enemies' trigger boxes meet it; shots pass each other), fast enough to cross the arena
		// in a third of a second; the flame is slower and fades in 0.5 s.
		Prefab("Bullet", typeof(Bullet), typeof(FXPlayer), typeof(tk2dSprite), typeof(Renderer), typeof(BoxCollider)).GetComponent<Bullet>().speed = 30;
		// The power-up drops (PowerUpDropper's pool names), tapped through their button: the bomb adds
		// an explosion, the health drop tops the lives up, the medikit drop adds a medikit, the
		// clip cards (machine gun 7475, shotgun 7500, flame thrower 7519) add ammunition, and the
		// token a gem; in the tutorial the first two hand the grab on to its power-up step.
		PowerUp(7420, Constants.USE_PASSIVE);
		PowerUp(7433, Constants.USE_CARD_2);
		PowerUp(7450, Constants.USE_CARD_3);
		PowerUp(7519, Constants.USE_CARD_4_2);
		PowerUp(7548, Constants.USE_CARD_1);
		PowerUp(7475, Constants.USE_CARD_3_2);
		PowerUp(7500, Constants.USE_CARD_4_1);
		// A mine (pool 6034, placed by the level restore): blinks every 0.5 s, arms when a zombie comes
		// within 1.5 units and blows 0.5 s later, hitting each zombie within 2.5 units (a fifth wider
		// an upgrade level) for 5.
		Mine mine = Prefab(StringTable.Get(6034), typeof(Mine), typeof(FXPlayer), typeof(Renderer)).GetComponent<Mine>();
		mine.idlePeriod = 0.5f;
		mine.burstDelay = 0.5f;
		mine.alertSpeedFactor = 4;
		mine.alertRadius = 1.5f;
		mine.damageRadius = 2.5f;
		mine.extraRadius = 0.2f;
		mine.damageAmount = 5;
		// A turret (pool 6012, placed by the level restore) stands just below the player; its head
		// turns 180 degrees a second to the nearest zombie within 6 units and fires (TurretShoots);
		// its wreck's smoke lasts a second.
		GameObject turret = Prefab(StringTable.Get(6012), typeof(Turret), typeof(FXPlayer), typeof(ParticleSystem));
		turret.GetComponent<ParticleSystem>().loop = false;
		turret.GetComponent<ParticleSystem>().duration = 1f;
		GameObject head = Prefab(StringTable.Get(6012) + "/TurretHead", typeof(tk2dAnimatedSprite), typeof(Renderer), typeof(LockOn), typeof(TurretShoots));
		head.transform.parent = turret.transform;
		turret.transform.position = new Vector3(400f, 238f, 0f);
		head.GetComponent<LockOn>().lockRange = 6f;
		head.GetComponent<LockOn>().rotationSpeed = 180f;
		GameObject flame = Prefab("Flame", typeof(Flame), typeof(FXPlayer), typeof(tk2dAnimatedSprite), typeof(Renderer), typeof(BoxCollider));
		Flame burn = flame.GetComponent<Flame>();
		burn.speed = 12;
		burn.Lifetime = 0.5f;
		burn.GrowthPercent = 0.25f;
		burn.TransparencyPercent = 0.5f;
	}

	static void PowerUp(int pool, string action)
	{
		Prefab(StringTable.Get(pool), typeof(RectangleButton), typeof(PowerUpDropMovement), typeof(PowerUpLife),
			typeof(tk2dSprite), typeof(Renderer)).GetComponent<Button>().ActionName = action;
	}

	static void Enemy(int pool, ZombieKind kind, int damage, float attackInterval, params Type[] scripts)
	{
		GameObject prefab = Prefab(StringTable.Get(pool), typeof(EnemyInfo), typeof(PoolObject), typeof(FXPlayer), typeof(ImpactBlood),
			typeof(tk2dAnimatedSprite), typeof(BoxCollider));
		prefab.GetComponent<EnemyInfo>().EnemyType = kind;
		prefab.GetComponent<BoxCollider>().isTrigger = true;
		Prefab(StringTable.Get(pool), scripts);
		EnemyAttack attack = prefab.GetComponent<EnemyAttack>();
		attack.Damage = damage;
		attack.attackInterval = attackInterval;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Root(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}
}
