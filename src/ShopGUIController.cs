/*
 * Runs the shop screen: it lays out catalog items as a horizontal strip with a header at each
 * category change, sends button actions to scene changes or purchases, and shows purchase status
 * dialogs. Start looks up the scene objects and starts Load, which shows an opening message, waits
 * one frame, then calls RefreshItems to build buttons through CreateItem and AddHeaderButton and
 * to set the scroll position. Action treats any unrecognised string as an item name and starts a
 * purchase whose result comes back through ShowPurchaseOptions. Update watches the
 * pending-purchase timer and RetryPending and raises dialogs when they trip.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Constants;
using Gameplay;

public class ShopGUIController : GUIManager
{
	public GameObject itemPrefab;
	public GameObject headerPrefab;
	public int ColumnSpacing;
	/// <summary>
	/// Limit in seconds for the time accumulated from Time.deltaTime in Update while a purchase is
	/// pending.
	/// </summary>
	public float PurchaseTimeout;
    /// <summary>
    /// Set by Action when the device is offline; Update shows the retry message once the navigator
    /// has no page open.
    /// </summary>
    public bool RetryPending = false;

	/// <summary>
	/// Number of item buttons placed so far; CreateItem and AddHeaderButton both multiply it by
	/// buttonWidth to get x positions.
	/// </summary>
	private int xShopItemCount = 0;
	private int headerButtonCount = 0;
	/// <summary>
	/// Recomputed from each created item; AddHeaderButton uses the last value, which is still 0
	/// when the first header is placed.
	/// </summary>
	private int buttonWidth;
	/// <summary>
	/// Both maps are created lazily and stay null until first used, which RefreshItems checks.
	/// SortedList.Add throws on a duplicate item ID, whereas the header map's indexer overwrites.
	/// </summary>
	private Dictionary<int, int> headerButtonX;
	private SortedList<int, int> levelButtonX;
	
	private tk2dTextMesh playerCoinTextMesh;
	private tk2dTextMesh playerEvilCoinTextMesh;
    private bool purchasePending = false;
    private float purchasePendingTime = 0;
    private MenuItem popupItem;
	
	/// <summary>
	/// A header is added whenever an item's category differs from this value.
	/// </summary>
	private ShopItemCategory currentShopItemCategory = (ShopItemCategory)ValueTable.GetInt(2496);
	/// <summary>
	/// Holds the name passed to Action for the purchase in progress, so that ShowPurchaseOptions
	/// can find its button; it is cleared at the start of every Action call.
	/// </summary>
	private string currentItem = string.Empty;
	
	/// <summary>
	/// Logs one analytics property describing the focus: the focus category if set, else the focus
	/// item ID, else a default value.
	/// </summary>
	void Awake(){
		var properties = new Dictionary<string, string>();
		if(Data.Catalog.FocusCategory != ValueTable.GetInt(2180))
			properties.Add(StringTable.Get(3404), StringTable.Get(3417) + Data.Catalog.FocusCategory.ToString());
		else if(Data.Catalog.FocusItemId != ValueTable.GetInt(2184))
			properties.Add(StringTable.Get(3404), StringTable.Get(3432) + Data.Catalog.FocusItemId.ToString());
		else
			properties.Add(StringTable.Get(3404), StringTable.Get(3441));
		AnalyticsManager.Instance.LogEvent(Data.Catalog.IsPlayingStory ? StringTable.Get(2651) : StringTable.Get(3450), properties, ValueTable.GetInt(2188) != 0);
	}
	
	/// <summary>
	/// Every named object must exist in the scene, because a failed Find leaves a null reference.
	/// The text meshes are fetched before UpdateCurrencyLabels, which writes to them.
	/// </summary>
	void Start(){
		var buttonBack = GameObject.Find(StringTable.Get(3457)).GetComponent<TextButton>();
		buttonBack.Caption = Data.Catalog.IsPlayingStory ? StringTable.Get(3488) : StringTable.Get(2651);
		
		PageNavigator.Instance.SetZoomRoot(GameObject.Find(StringTable.Get(3507)));
		playerCoinTextMesh = GameObject.Find(StringTable.Get(3530)).GetComponent<tk2dTextMesh>();
		playerEvilCoinTextMesh = GameObject.Find(StringTable.Get(3543)).GetComponent<tk2dTextMesh>();
		popupItem = GameObject.Find(StringTable.Get(3556)).GetComponent<MenuItem>();
		popupItem.HideEffect();
		
		UpdateCurrencyLabels();
		StartCoroutine(Load());
	}
	
	/// <summary>
	/// Only outside story mode, matching Load, which registers this controller as purchase listener
	/// only in that mode.
	/// </summary>
	void OnDisable(){
		if(!Data.Catalog.IsPlayingStory)
			Data.Catalog.DeallocatePurchaseManager();
	}
	
	/// <summary>
	/// With no purchase pending, the key press, or being offline in the shop in the given game mode
	/// with no page open, triggers the same action as Action's first branch.
	/// </summary>
	void Update(){
		if(!purchasePending){
			if(Input.GetKeyDown((KeyCode)ValueTable.GetInt(2192)) || (Application.internetReachability == NetworkReachability.NotReachable && !Data.Catalog.IsPlayingStory && !PageNavigator.Instance.HasCurrentPage && (int)Preferences.Instance.GameMode == ValueTable.GetInt(2196)))
				Action(StringTable.Get(3009));
		}
					
		// Delaying the retry message until no page is open keeps it from replacing a dialog
		// already on screen.
		if(RetryPending){
			if(!PageNavigator.Instance.HasCurrentPage){
				RetryPending = ValueTable.GetInt(2200) != 0;
				ShowPurchaseMessage((PurchaseMessageTypes)ValueTable.GetInt(2204));
			}
		}
		
		// purchasePendingTime is reset by ShowPurchaseMessage for begin-type messages. With a
		// PurchaseTimeout of 10, about 600 frames at 60 fps pass before the timeout message shows.
		if(purchasePending){
			purchasePendingTime += Time.deltaTime;
			if(purchasePendingTime > PurchaseTimeout){
				purchasePending = ValueTable.GetInt(2208) != 0;
				ShowPurchaseMessage((PurchaseMessageTypes)ValueTable.GetInt(2212));
			}
		}
	}

	/// <summary>
	/// The four command strings are checked in order and each returns at the end of its branch. Any
	/// other string is treated as an item name.
	/// </summary>
	public override void Action (string action)
	{
		currentItem = string.Empty;
		if (action == StringTable.Get(3009)) {
			// Unregisters this controller before the scene is left, so no purchase callback
			// arrives after that.
			Data.Catalog.SetPurchaseListener(null);
			AnalyticsManager.Instance.EndTimedEvent(Data.Catalog.IsPlayingStory ? StringTable.Get(2651) : StringTable.Get(3450));
			// SoundEnabled and MusicEnabled pick among three exits here. If both are set, music is
			// cleared and the scene is loaded. If only sound is set, the backup save is restored
			// and reloaded. If neither is set, the path depends on story mode.
			if (PlayerController.Instance.SoundEnabled)
			{
				if (PlayerController.Instance.MusicEnabled)
				{
					PlayerController.Instance.MusicEnabled = ValueTable.GetInt(2236) != 0;
					Data.Catalog.IsPlayingStory = ValueTable.GetInt(2240) != 0;
					Data.Catalog.FocusCategory = ValueTable.GetInt(2244);
					Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(2248) != 0);
				}
				else
				{
					PlayerController.Instance.SoundEnabled = ValueTable.GetInt(2252) != 0;
					// LoadBackup comes before LoadSave, so the player state that is reloaded comes
					// from the backup.
					SaveManager.Instance.LoadBackup();
					PlayerController.Instance.LoadSave();
					Preferences.Instance.LoadScene(StringTable.Get(3579), ValueTable.GetInt(2256) != 0);
				}
			}
			else if (Data.Catalog.IsPlayingStory)
			{
				Preferences.Instance.LoadScene(StringTable.Get(352), ValueTable.GetInt(2260) != 0);
				AnalyticsManager.Instance.EndTimedEvent(StringTable.Get(2651));
			}
			else
			{
				Data.Catalog.IsPlayingStory = ValueTable.GetInt(2264) != 0;
				Data.Catalog.FocusCategory = ValueTable.GetInt(2268);
				Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(2272) != 0);
			}
			return;
		}
		// Each of the remaining commands only sets RetryPending while offline, instead of changing
		// scene.
		if (action == StringTable.Get(2576)) {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                RetryPending = ValueTable.GetInt(2276) != 0;
            }
            else if (PlayerController.Instance.SoundEnabled && !Data.Catalog.IsPlayingStory)
            {
                // Re-enters Action with the first command, so it takes the same exit logic.
                Action(StringTable.Get(3009));
            }
            else
            {
                PlayerController.Instance.MusicEnabled = ValueTable.GetInt(2280) != 0;
                // Sets the flag by comparing its current value as 0 or 1 with the table value. If
                // the table value is 0, true becomes false and false becomes true.
                Data.Catalog.IsPlayingStory = (Data.Catalog.IsPlayingStory ? 1 : 0) == ValueTable.GetInt(2284);
                Data.Catalog.FocusCategory = ValueTable.GetInt(2288);
                Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(2292) != 0);
            }
			return;
		}
		if (action == StringTable.Get(2597)) {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                RetryPending = ValueTable.GetInt(2296) != 0;
            }
            else
            {
                PlayerController.Instance.MusicEnabled = ValueTable.GetInt(2300) != 0;
                Data.Catalog.IsPlayingStory = ValueTable.GetInt(2304) != 0;
                Data.Catalog.FocusCategory = ValueTable.GetInt(2308);
                Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(2312) != 0);
            }
			return;
		}
		if (action == StringTable.Get(2622)) {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                RetryPending = ValueTable.GetInt(2316) != 0;
            }
            else
            {
                PlayerController.Instance.MusicEnabled = ValueTable.GetInt(2320) != 0;
                Data.Catalog.IsPlayingStory = ValueTable.GetInt(2324) != 0;
                Data.Catalog.FocusCategory = ValueTable.GetInt(2328);
                Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(2332) != 0);
            }
			return;
		}
		currentItem = action;
		ShopItem item = Data.Catalog.GetItemByName(action);
		// The merchant is chosen from story mode in the same way as in RefreshItems.
		Data.Catalog.Purchase(item.ID, (Merchant) ((Data.Catalog.IsPlayingStory) ? ValueTable.GetInt(2336) : ValueTable.GetInt(2340)), new Data.PurchaseCallback(ShowPurchaseOptions));
	}

	/// <summary>
	/// Walks the catalog with BeginItems and then NextItem until null comes back, creating a button
	/// for each item that passes CreateItem's filter.
	/// </summary>
	public void RefreshItems()
	{
		purchasePending = ValueTable.GetInt(2344) != 0;
		PageNavigator.Instance.Dismiss();
		ShopItem item = null;
		var merchant = (Merchant) ((Data.Catalog.IsPlayingStory) ? ValueTable.GetInt(2348) : ValueTable.GetInt(2352));
		Data.Catalog.BeginItems(merchant);
		do {
			item = Data.Catalog.NextItem(merchant);
			if (item != null)
				CreateItem(item);
		} while (item != null);
		
		// The scroll bounds are updated only after all buttons exist, so they cover the whole
		// strip.
		GetComponent<ScrollArea>().UpdateScreenBounds();
		// Scroll target priority: first the focus category header, then the focus item, then the
		// recommender's suggestion. A failed TryGetValue sets position to 0.
		int position = ValueTable.GetInt(2356);
		if (headerButtonX != null && Data.Catalog.FocusCategory != ValueTable.GetInt(2360))
			headerButtonX.TryGetValue(Data.Catalog.FocusCategory, out position);
		else if (levelButtonX != null && Data.Catalog.FocusItemId != ValueTable.GetInt(2364))
			levelButtonX.TryGetValue(Data.Catalog.FocusItemId, out position);
		// With nothing focused, the shop scrolls to the recommender's suggestion.
		else if (levelButtonX != null && (item = GetComponent<ShoppingRecommender>().SuggestedItem()) != null)
			levelButtonX.TryGetValue(item.ID, out position);
		GetComponent<ScrollArea>().AxisPosition = position;
	}

	/// <summary>
	/// Both counts are formatted with the region's culture. Commit must follow each text change for
	/// the mesh to show it. The child objects are visible only in story mode.
	/// </summary>
	public void UpdateCurrencyLabels(){
        playerCoinTextMesh.text = PlayerController.Instance.InventoryCounts[ValueTable.GetInt(2368)].ToString(StringTable.Get(3590), Localizer2.Instance.Region);
		playerCoinTextMesh.Commit();
        playerEvilCoinTextMesh.text = PlayerController.Instance.InventoryCounts[ValueTable.GetInt(2372)].ToString(StringTable.Get(3590), Localizer2.Instance.Region);

		playerEvilCoinTextMesh.Commit();
		playerCoinTextMesh.transform.GetChild(ValueTable.GetInt(2376)).gameObject.SetActive(Data.Catalog.IsPlayingStory);
		playerEvilCoinTextMesh.transform.GetChild(ValueTable.GetInt(2380)).gameObject.SetActive(Data.Catalog.IsPlayingStory);
	}
	
	public void ShowPurchaseMessage(PurchaseMessageTypes message){
		// Begin-type messages restart the timeout clock. Every other message sets purchasePending
		// from a different table entry.
		if(message == PurchaseMessageTypes.Success_PurchaseBegin || (int)message == ValueTable.GetInt(2384)){
			purchasePendingTime = ValueTable.GetFloat(2388);
			purchasePending = ValueTable.GetInt(2392) != 0;
		}else{
			purchasePending = ValueTable.GetInt(2396) != 0;
		}
		
		// The title and content keys are built from a prefix, the enum member's name and a suffix,
		// so each message type needs matching localized entries.
		string title = StringTable.Get(3597) + message.ToString() + StringTable.Get(1);
		string content = StringTable.Get(3597) + message.ToString() + StringTable.Get(3604);
		string extra = ((int)message == ValueTable.GetInt(2400)) ? StringTable.Get(3619) : string.Empty;
		
		int buttons;
		if((int)message == ValueTable.GetInt(2404) || message == PurchaseMessageTypes.Success_PurchaseBegin)
			buttons = ValueTable.GetInt(2408);
		else if((int)message == ValueTable.GetInt(2412))
			buttons = ValueTable.GetInt(2416);
		else
			buttons = ValueTable.GetInt(2420);
		
		PageNavigator.Instance.Show(popupItem, title, content, extra, (DialogButtons)buttons);
	}
	
	/// <summary>
	/// The one-frame yield lets the opening message show before the possibly slow item build.
	/// </summary>
	IEnumerator Load(){
        ShowPurchaseMessage((PurchaseMessageTypes)ValueTable.GetInt(74518));
        yield return null;
        if (Data.Catalog.IsPlayingStory)
        {
            RefreshItems();
        }
        else
        {
            // Outside story mode, missing or empty category texts show a network error instead of
            // items; the listener is registered in both cases.
            if (Data.Catalog.CategoryTexts == null || Data.Catalog.CategoryTexts.Count == 0)
                Data.Catalog.ShowNetworkError();
            else
                RefreshItems();
            Data.Catalog.SetPurchaseListener(this);
        }
	}
	
	void CreateItem(ShopItem item){
		if(levelButtonX == null){
			levelButtonX = new SortedList<int, int>();
		}
		
		// An item of level n is shown when the player's counter for its name equals n minus the
		// table offset. It is also shown when the counter equals n and n is the item's maximum
		// level, so a maxed item stays visible.
		if(item.Level - ValueTable.GetInt(2424) == PlayerController.Instance.GetNamedCounter(item.Name) || 
			(item.Level == PlayerController.Instance.GetNamedCounter(item.Name) && item.Level == Data.Catalog.GetMaxLevel(item.Name))){
			// Headers are added on each category change, so items that alternate between
			// categories produce repeated headers, and headerButtonX keeps only the last one for
			// each category.
			if(item.Category != currentShopItemCategory)
				AddHeaderButton(item.Category);
			
			var loadedObject = (GameObject)Instantiate(itemPrefab);
			loadedObject.transform.parent = transform;
			loadedObject.name = item.Name;
		
			var guiShopItem = loadedObject.GetComponent<GUIItem>();
			guiShopItem.Item = item;
            guiShopItem.GuiManagerRef = this;
			
			// Width is a multiple of the item's padding plus the rendered width of the named
			// child.
			buttonWidth = ValueTable.GetInt(2428) * loadedObject.GetComponent<GUIItem>().Padding + (int) loadedObject.transform.Find(StringTable.Get(3638)).renderer.bounds.size.x;
			
			// Example: for the third item (count 2) after one header, x is 2 times the width, plus
			// the width divided by the table divisor, plus (1 minus the offset) times
			// ColumnSpacing.
			loadedObject.transform.localPosition = new Vector3(xShopItemCount * buttonWidth + buttonWidth / ValueTable.GetInt(2432) + (headerButtonCount - ValueTable.GetInt(2436)) * ColumnSpacing, ValueTable.GetFloat(2440), ValueTable.GetFloat(2444));
			xShopItemCount += ValueTable.GetInt(2448);

			// Stores the item's world x shifted by a fraction of the camera's pixel width, which
			// becomes the scroll target for that item.
			levelButtonX.Add(item.ID, (int)((loadedObject.transform.position.x) - tk2dCamera.inst.camera.pixelWidth / ValueTable.GetFloat(2452)));
		}
	}
	
	void AddHeaderButton(ShopItemCategory shopitemCategory){
		if(headerButtonX == null)
			headerButtonX = new Dictionary<int, int>();
		
		var loadedObject = (GameObject) Instantiate(headerPrefab);
		loadedObject.transform.parent = transform;
		var textMesh = loadedObject.transform.Find(StringTable.Get(3643)).GetComponent<tk2dTextMesh>();
		textMesh.text = Localizer2.Instance.GetLocalizedString(shopitemCategory.ToString() + StringTable.Get(3417)).ToUpper();
		textMesh.Commit();
		
		// The header sits after the items placed so far plus one column gap per earlier header; z
		// grows with each header.
		loadedObject.transform.localPosition = 
			new Vector3(xShopItemCount * buttonWidth + headerButtonCount * ColumnSpacing, 
			ValueTable.GetFloat(2456), 
			ValueTable.GetFloat(2460) * headerButtonCount);

		// Hands the header its scroll axis and starting position.
		loadedObject.GetComponent<GUIHeader>().ScrollAxis = GetComponent<ScrollArea>().ScrollAxis;
		loadedObject.GetComponent<GUIHeader>().StartPosition = loadedObject.transform.localPosition;
        
		// Recording the category stops the following items of the same category from adding
		// another header.
		currentShopItemCategory = shopitemCategory;
		headerButtonX[(int) shopitemCategory] = (int) loadedObject.transform.localPosition.x;
		headerButtonCount += ValueTable.GetInt(2464);
	}
	
	public void ShowPurchaseOptions(ShopItemCategory category, PurchaseResult result){
		ShopItem item;
		GUIItem guiItem;
		// The result is shifted by a table offset, and only shifted values 0, 1 and 2 show
		// anything.
		switch((int)result - ValueTable.GetInt(2468)){
			case 1:
				UpdateCurrencyLabels();
				item = Data.Catalog.GetItemByName(currentItem);
				// Finds the button by name, which works because CreateItem names each button after
				// its item.
				guiItem = transform.Find(item.Name).GetComponent<GUIItem>();
				guiItem.Item = item;
				guiItem.LayoutItem();
				// Categories not listed here refresh the button but show no dialog.
				switch(category){
					case ShopItemCategory.Weapon:
					case ShopItemCategory.Health:
					case ShopItemCategory.Cards:
						PageNavigator.Instance.Show(popupItem, StringTable.Get(3652), StringTable.Get(3689), string.Empty, (DialogButtons)ValueTable.GetInt(2472));
						break;
					case ShopItemCategory.Misc:
						if(item.Name.Equals(StringTable.Get(3730)))
							PageNavigator.Instance.Show(popupItem, StringTable.Get(3747), StringTable.Get(3780), string.Empty, (DialogButtons)ValueTable.GetInt(2476));
						else
							PageNavigator.Instance.Show(popupItem, StringTable.Get(3652), StringTable.Get(3689), string.Empty, (DialogButtons)ValueTable.GetInt(2480));
						break;
					case ShopItemCategory.Dollars:
					case ShopItemCategory.EvilCoins:
						PageNavigator.Instance.Show(popupItem, StringTable.Get(3747), StringTable.Get(3780), string.Empty, (DialogButtons)ValueTable.GetInt(2484));
						break;
				}
			break;
            case 0:
                PageNavigator.Instance.Show(popupItem, StringTable.Get(3817), StringTable.Get(3840), string.Empty, (DialogButtons)ValueTable.GetInt(2488));
            break;
            case 2:
                PageNavigator.Instance.Show(popupItem, StringTable.Get(3867), StringTable.Get(3916), string.Empty, (DialogButtons)ValueTable.GetInt(2492));
            break;
		}
	}
}
