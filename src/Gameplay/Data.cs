using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The shop catalogue and the state the menus hand to the shop scene.
    /// </summary>
    public static class Data
    {
        public delegate void PurchaseCallback(Constants.ShopItemCategory category, PurchaseResult result);

        public static readonly ShopCatalog Catalog = new ShopCatalog();
    }

    /// <summary>
    /// Items are sold for the game's own currencies, kept in PlayerController.InventoryCounts and
    /// in the save. An item priced in CoroutineTarget.None is paid in real money: there is no
    /// store here, so such a purchase is never paid. The level an item name has reached is the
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
                    AddLevels(StringTable.GetString(4397), new int[] { 100, 250, 500, 1000 }, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon);
                    AddLevels(StringTable.GetString(12458), new int[] { 150, 300, 600, 1200 }, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon);
                    AddLevels(StringTable.GetString(12437), new int[] { 200, 400, 800, 1600 }, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon);
                    AddLevels(StringTable.GetString(12473), new int[] { 250, 500, 1000, 2000 }, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon);
                    AddLevels(StringTable.GetString(12580), new int[] { 5, 10, 20 }, CoroutineTarget.Gems, Constants.ShopItemCategory.Cards);
                    AddLevels(StringTable.GetString(248), new int[] { 5, 10, 20 }, CoroutineTarget.Gems, Constants.ShopItemCategory.Cards);
                    AddLevels(StringTable.GetString(6012), new int[] { 5, 10, 20 }, CoroutineTarget.Gems, Constants.ShopItemCategory.Cards);
                    AddLevels(StringTable.GetString(6034), new int[] { 5, 10, 20 }, CoroutineTarget.Gems, Constants.ShopItemCategory.Cards);
                    items.Add(new ShopItem("Revolver", 1, 100, CoroutineTarget.Coins, Constants.ShopItemCategory.Misc, Merchant.Default));
                    items.Add(new ShopItem("Money", 1, 99, CoroutineTarget.None, Constants.ShopItemCategory.Dollars, Merchant.Default));
                    items.Add(new ShopItem("Medikit", 1, 3, CoroutineTarget.Gems, Constants.ShopItemCategory.Health, Merchant.Gems));
                    items.Add(new ShopItem("Explosion", 1, 5, CoroutineTarget.Gems, Constants.ShopItemCategory.GrenadeMagazine, Merchant.Gems));
                    items.Add(new ShopItem(ShopTags.RocketLauncher, 1, 300, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon, Merchant.Weapon));
                    items.Add(new ShopItem(ShopTags.Plasma, 1, 600, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon, Merchant.Weapon));
                    items.Add(new ShopItem(ShopTags.Minigun, 1, 900, CoroutineTarget.Coins, Constants.ShopItemCategory.Weapon, Merchant.Weapon));
                }
                return items;
            }
        }

        private void AddLevels(string name, int[] prices, CoroutineTarget currency, Constants.ShopItemCategory category)
        {
            for (int level = 1; level <= prices.Length; level++)
                items.Add(new ShopItem(name, level, prices[level - 1], currency, category, Merchant.Default));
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
        /// game is saved. Too little, or a real-money price, is refused and nothing changes.
        /// </summary>
        private void Buy(ShopItem item, Data.PurchaseCallback callback)
        {
            PurchaseResult result;
            if (item.Currency == CoroutineTarget.None)
                result = PurchaseResult.Failed;
            else if (PlayerController.Instance.InventoryCounts[(int)item.Currency] < item.Price)
                result = PurchaseResult.NotEnough;
            else
            {
                PlayerController.Instance.InventoryCounts[(int)item.Currency] -= item.Price;
                PlayerController.Instance.NamedCounters[item.Name] = item.Level;
                SaveManager.Instance.Pages.LoadFromWorld();
                SaveManager.Instance.SavePrimary();
                result = PurchaseResult.Success;
            }
            callback(item.Category, result);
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
        /// Shows a shop message on the shop screen; with no shop open there is nowhere to show it.
        /// </summary>
        public void ShowMessage(PurchaseMessageTypes message)
        {
            if (purchaseListener != null)
                purchaseListener.ShowPurchaseMessage(message);
        }

        /// <summary>
        /// The online catalogue could not be had: the loading dialog is closed, so an offline shop
        /// can leave, and the error is shown where a shop screen listens.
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
