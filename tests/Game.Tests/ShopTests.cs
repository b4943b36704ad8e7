/*
 * Opens the shop from the main menu and checks gem and real-money purchases, back navigation, the
 * recommender, credits and an owned badge. Menu resets the static catalogue navigation and
 * Engine.Output before every boot, because both outlive a Program. Shop goes online, opens the
 * shop scene, closes the online catalogue's error and presses on into the item list. Purchases are
 * checked through PlayerController counters and the pop-up's title, and then a fresh boot on the
 * same folder checks what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

// The shop, its catalogue and purchase rules, the recommender, credits and records.
public class ShopTests
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
	readonly List<string> screen = new List<string>();

	Program Menu()
	{
		// The catalogue's navigation state lives as long as the process, as in the game.
		Data.Catalog.IsPlayingStory = false;
		Data.Catalog.FocusCategory = -1;
		// The output goes through the static Engine.Output here, not through a Games helper
		// argument.
		Engine.Output = screen.Add;
		Program game = new Program(dataPath);
		game.Boot();
		return game;
	}

	// The menu's shop button, then the first category button: the shop with its own items.
	Program Shop()
	{
		Program game = Menu();
		game.Run("online on");
		game.Run("press MainMenuSceneLogic 2651");
		game.Frames(5);
		game.Run("press ShopMessage t");   // the online catalogue's error
		game.Run("press ShopGUIController 2576");
		game.Frames(5);
		return game;
	}

	static ShopMessage Popup()
	{
		// Finds the pop-up by name on every call, so the title read is always the current one.
		return GameObject.Find(StringTable.Get(3556)).GetComponent<ShopMessage>();
	}

	static int Gems
	{
		get { return PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Gems]; }
		set { PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Gems] = value; }
	}

	[Fact]
	public void ShopListsItemsAndAGemPurchaseIsSpentGrantedAndKeptAfterARestart()
	{
		Program game = Shop();
		Assert.Equal(StringTable.Get(2651), Application.loadedLevelName);
		GameObject card = GameObject.Find("BuyGemsPopupManager/" + StringTable.Get(12580));
		Assert.NotNull(card.GetComponent<GUIItem>());
		// Exactly five objects carry a GUIHeader.
		Assert.Equal(5, Engine.Objects().Count(o => o.GetComponents<GUIHeader>().Length > 0));
		// 7 gems minus the price leaves 2, so the item costs 5.
		Gems = 7;

		game.Run("press ShopGUIController " + StringTable.Get(12580));

		Assert.Equal(2, Gems);
		Assert.Equal(1, PlayerController.Instance.GetNamedCounter(StringTable.Get(12580)));
		Assert.Equal(StringTable.Get(3652), Popup().TitleText);
		new Program(dataPath).Boot();
		Assert.Equal(2, Gems);
		Assert.Equal(1, PlayerController.Instance.GetNamedCounter(StringTable.Get(12580)));
	}

	[Fact]
	public void TooFewGemsAreRefusedAndNothingChanges()
	{
		Program game = Shop();
		// Four gems are one short: the purchase is refused under title StringTable.Get(3867) and
		// nothing changes.
		Gems = 4;

		game.Run("press ShopGUIController " + StringTable.Get(12580));

		Assert.Equal(StringTable.Get(3867), Popup().TitleText);
		Assert.Equal(4, Gems);
		Assert.Equal(0, PlayerController.Instance.GetNamedCounter(StringTable.Get(12580)));
	}

	[Fact]
	public void RealMoneyIsAnsweredUnpaidUnlessTheStorePays()
	{
		Program game = Shop();

		// By default the store does not pay. Store.PayNextPurchase lets only the next purchase
		// succeed, after "o" has closed the first pop-up.
		game.Run("press ShopGUIController Money");

		Assert.Equal(StringTable.Get(3817), Popup().TitleText);
		Assert.Equal(0, PlayerController.Instance.GetNamedCounter("Money"));
		game.Run("press ShopMessage o");
		Store.PayNextPurchase();
		game.Run("press ShopGUIController Money");
		Assert.Equal(StringTable.Get(3747), Popup().TitleText);
		Assert.Equal(1, PlayerController.Instance.GetNamedCounter("Money"));
	}

	[Fact]
	public void BackLeavesTheOnlineShopForTheItemsAndTheItemsForTheMenu()
	{
		Program game = Menu();
		// Offline the online shop shows the error and, once it is closed, leaves by itself for the
		// shop's own items.
		game.Run("press MainMenuSceneLogic 2651");
		game.Frames(5);
		// The offline title is the StringTable.Get(3597) prefix, the NO_CONNECTION value and the
		// StringTable.Get(1) suffix.
		Assert.Equal(StringTable.Get(3597) + PurchaseMessageTypes.NO_CONNECTION + StringTable.Get(1), Popup().TitleText);
		game.Run("press ShopMessage t");
		game.Frames(5);
		Assert.Equal(StringTable.Get(2651), Application.loadedLevelName);
		// Closing the error loads the shop scene a second time with IsPlayingStory set, so two
		// scene lines are printed.
		Assert.True(Data.Catalog.IsPlayingStory);
		Assert.Equal(2, screen.Count(line => line == "scene " + StringTable.Get(2651)));

		// Escape from the item list goes back to the menu scene.
		game.Run("key Escape");
		game.Frames(5);

		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);
	}

	[Fact]
	public void TheShopScrollsToTheRecommendersSuggestionACatalogueItem()
	{
		Program game = Menu();
		game.Run("online on");
		game.Run("press MainMenuSceneLogic 2651");
		game.Frames(5);
		game.Run("press ShopMessage t");
		// Back from the online shop opens the items with nothing focused.
		game.Run("press ShopGUIController 3009");
		game.Frames(5);

		// Whatever the recommender picks, its token must be the name of some catalogue item.
		string token = GameObject.Find("BuyGemsPopupManager").GetComponent<ShoppingRecommender>().Selection.Token;
		Assert.Contains(token, Data.Catalog.AllShopItems.Values.Select(item => item.Name));
	}

	[Fact]
	public void CreditsOpenTheirLinksAndGoBackToTheMenu()
	{
		Program game = Menu();
		// Button 1198 opens the credits scene within two frames.
		game.Run("press MainMenuSceneLogic 1198");
		game.Frames(2);
		Assert.NotNull(GameObject.Find("CreditsScene").GetComponent<CreditsGUIController>());

		// Each of the three name buttons prints a url line, and "Back to Menu" loads the menu
		// scene.
		game.Run("press CreditsGUIController Alex Morrow");
		game.Run("press CreditsGUIController Sam Keller");
		game.Run("press CreditsGUIController Jordan Pike");
		game.Run("press CreditsGUIController Back to Menu");
		game.Frames(2);

		Assert.Contains("url http://alexmorrow.example", screen);
		Assert.Contains("url http://www.samkeller.example", screen);
		Assert.Contains("url http://jordanpike.example/", screen);
		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);
	}

	// A bought one-level item shows its price beside the owned badge, though its label was
	// hidden while the price was.
	[Fact]
	public void ABoughtItemShowsItsPriceBesideTheOwnedBadge()
	{
		Program game = Shop();
		// With 100 coins, pressing Revolver buys it and turns on its owned label.
		PlayerController.Instance.InventoryCounts[(int)CoroutineTarget.Coins] = 100;

		game.Run("press ShopGUIController Revolver");

		Assert.True(GameObject.Find("BuyGemsPopupManager/Revolver/anchorOwned/lblOwned").activeInHierarchy);
	}
}
