using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The shop catalogue and the state the menus hand to the shop scene.
    /// </summary>
    public static class Data
    {
        public delegate void PurchaseCallback(Constants.ShopItemCategory category, PurchaseResult result);

        public static ShopCatalog Catalog = new ShopCatalog();
    }

    /// <summary>
    /// Items (ShopItems.txt) are sold for the game's own currencies, kept in
    /// PlayerController.InventoryCounts and in the save. An item priced in CoroutineTarget.None is
    /// paid in real money through the phone's store. The level an item name has reached is the
    /// player's named counter of that name.
    /// </summary>
    public sealed class ShopCatalog
    {
        private List<ShopItem> items;
        private int nextItemId;
        private Dictionary<Merchant, int> iterators = new Dictionary<Merchant, int>();
        private Dictionary<string, string> categoryTexts = new Dictionary<string, string>();
        private ShopGUIController purchaseListener;

        public int FocusCategory = -1;
        public int FocusItemId = -1;
        public bool IsPlayingStory;
        public bool IsContinuing;
        public int LevelIndex;
        public bool PendingRestart;
        public int StartScreen;

        public bool HasOffer;
        public int OfferState;
        public int OfferAmount;
        public CoroutineTarget OfferCurrency;

        /// <summary>
        /// The social message waiting to be shown, and the action run when its popup is hidden.
        /// </summary>
        public string EMMessage = string.Empty;
        public string HideCallback = string.Empty;

        /// <summary>
        /// The texts of the online catalogue, by label. They come from the network only, so they
        /// stay empty here.
        /// </summary>
        public Dictionary<string, string> CategoryTexts { get { return categoryTexts; } }

        public string[] CurrencyNames
        {
            get
            {
                string[] names = Enum.GetNames(typeof(CoroutineTarget));
                for (int i = 0; i < names.Length; i++)
                    names[i] = Localizer2.Instance.GetLocalizedString(names[i]);
                return names;
            }
        }

        private List<ShopItem> Items
        {
            get
            {
                // Built on first use: a ShopItem draws its id from Data.Catalog, which must exist.
                if (items == null)
                {
                    items = new List<ShopItem>();
                    using (Stream stream = typeof(ShopCatalog).Assembly.GetManifestResourceStream("ShopItems.txt"))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (f.Length < 6 || f[0][0] == '#')
                                continue;
                            items.Add(new ShopItem(f[0], int.Parse(f[1]), int.Parse(f[2]),
                                (CoroutineTarget)Enum.Parse(typeof(CoroutineTarget), f[3]),
                                (Constants.ShopItemCategory)Enum.Parse(typeof(Constants.ShopItemCategory), f[4]),
                                (Merchant)Enum.Parse(typeof(Merchant), f[5])));
                        }
                    }
                }
                return items;
            }
        }

        public int GetNextItemId(Merchant shop)
        {
            return nextItemId++;
        }

        public SortedDictionary<int, ShopItem> AllShopItems
        {
            get
            {
                SortedDictionary<int, ShopItem> all = new SortedDictionary<int, ShopItem>();
                foreach (ShopItem item in Items)
                    all.Add(item.ID, item);
                return all;
            }
        }

        /// <summary>
        /// Keyed by price, then id, so equal prices keep catalogue order.
        /// </summary>
        public SortedDictionary<int, ShopItem> ShopItemsSortedByPrice
        {
            get
            {
                SortedDictionary<int, ShopItem> sorted = new SortedDictionary<int, ShopItem>();
                foreach (ShopItem item in Items)
                    sorted.Add(item.Price * Items.Count + item.ID, item);
                return sorted;
            }
        }

        /// <summary>
        /// One entry per item: name, level, price and currency.
        /// </summary>
        public ShopItemDto[] PriceTiers
        {
            get
            {
                ShopItemDto[] tiers = new ShopItemDto[Items.Count];
                for (int i = 0; i < tiers.Length; i++)
                    tiers[i] = new ShopItemDto(Items[i].Name, Items[i].Level, Items[i].Price, Items[i].Currency);
                return tiers;
            }
        }

        /// <summary>
        /// The item of that name the player would buy next: the level above the one owned, or the
        /// top level once every level is owned. Names match without regard to case.
        /// </summary>
        public ShopItem GetItemByName(string name)
        {
            ShopItem found = null;
            foreach (ShopItem item in Items)
            {
                if (!string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (item.Level == PlayerController.Instance.GetNamedCounter(item.Name) + 1)
                    return item;
                if (found == null || item.Level > found.Level)
                    found = item;
            }
            return found;
        }

        public int GetMaxLevel(string name)
        {
            int max = 0;
            foreach (ShopItem item in Items)
            {
                if (item.Name == name)
                    max = Mathf.Max(max, item.Level);
            }
            return max;
        }

        /// <summary>
        /// How many of the item one purchase holds: its level count, at least one.
        /// </summary>
        public int GetCapacity(string name)
        {
            return Mathf.Max(1, GetMaxLevel(name));
        }

        /// <summary>
        /// The stat rows of an item; no item here has any.
        /// </summary>
        public ItemSlot[] GetItemSlots(string name)
        {
            return null;
        }

        /// <summary>
        /// Starts walking the items of one shop; NextItem then gives them in catalogue order and
        /// null after the last.
        /// </summary>
        public void BeginItems(Merchant shop)
        {
            iterators[shop] = 0;
        }

        public ShopItem NextItem(Merchant shop)
        {
            int index;
            iterators.TryGetValue(shop, out index);
            while (index < Items.Count && Items[index].Shop != shop)
                index++;
            iterators[shop] = index + 1;
            return index < Items.Count ? Items[index] : null;
        }

        public void Purchase(int id, Merchant shop, Data.PurchaseCallback callback)
        {
            ShopItem item = null;
            foreach (ShopItem entry in Items)
            {
                if (entry.ID == id)
                    item = entry;
            }
            Buy(item, callback);
        }

        public void PurchaseInShop(string name, Merchant shop, Data.PurchaseCallback callback)
        {
            Buy(GetItemByName(name), callback);
        }

        /// <summary>
        /// Enough of the item's currency: the price is spent, the item's level is granted and the
        /// game is saved. Too little is refused and nothing changes. A real-money price goes to the
        /// phone's store, and only a paid answer grants the item. A share offer is paid by sharing:
        /// its answer comes through the share's own messages, not through the callback.
        /// </summary>
        private void Buy(ShopItem item, Data.PurchaseCallback callback)
        {
            if (item.Category == Constants.ShopItemCategory.Offers)
            {
                AudioPlayer.Notifier.Share(item.Name);
                return;
            }
            if (item.Currency == CoroutineTarget.None)
            {
                Store.Purchase(item.Name, delegate(bool paid)
                {
                    if (paid)
                        Grant(item, callback);
                    else
                        callback(item.Category, PurchaseResult.Failed);
                });
                return;
            }
            if (PlayerController.Instance.InventoryCounts[(int)item.Currency] < item.Price)
            {
                callback(item.Category, PurchaseResult.NotEnough);
                return;
            }
            PlayerController.Instance.InventoryCounts[(int)item.Currency] -= item.Price;
            Grant(item, callback);
        }

        /// <summary>
        /// The answer runs before the save, so a medikit or bomb it uses at once is saved spent.
        /// </summary>
        private void Grant(ShopItem item, Data.PurchaseCallback callback)
        {
            PlayerController.Instance.NamedCounters[item.Name] = item.Level;
            // A bought medikit or bomb goes to the stock, where its purchase's answer uses it.
            if (item.Category == Constants.ShopItemCategory.Health)
                PlayerController.Instance.AddMediKits(1);
            if (item.Category == Constants.ShopItemCategory.GrenadeMagazine)
                PlayerController.Instance.AddExplosions(1);
            callback(item.Category, PurchaseResult.Success);
            SaveManager.Instance.Player.LoadFromWorld();
            SaveManager.Instance.SavePrimary();
        }

        public void SetPurchaseListener(ShopGUIController listener)
        {
            purchaseListener = listener;
        }

        public void DeallocatePurchaseManager()
        {
            purchaseListener = null;
        }

        /// <summary>
        /// Shows a shop message on the shop screen: the listening one, or the open shop scene's;
        /// with no shop open there is nowhere to show it.
        /// </summary>
        public void ShowMessage(PurchaseMessageTypes message)
        {
            ShopGUIController shop = purchaseListener;
            if (shop == null && Application.loadedLevelName == StringTable.Get(2651))
                shop = GameObject.Find("BuyGemsPopupManager").GetComponent<ShopGUIController>();
            if (shop != null)
                shop.ShowPurchaseMessage(message);
        }

        /// <summary>
        /// The online catalogue could not be had: the loading dialog gives way to the error, and once
        /// the player closes it an offline shop leaves.
        /// </summary>
        public void ShowNetworkError()
        {
            PageNavigator.Instance.Dismiss();
            ShowMessage(PurchaseMessageTypes.NO_CONNECTION);
        }

        public void SetEMMessage(string message)
        {
            EMMessage = message;
        }

        public void SetHideCallback(string action)
        {
            HideCallback = action;
        }

        public void LogEvent(string name)
        {
            AnalyticsManager.Instance.LogEvent(name);
        }
    }
}
