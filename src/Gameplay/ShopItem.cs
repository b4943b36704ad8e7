/*
 * Defines a shop item whose properties can only be set by its own constructor, with an ID obtained
 * from the catalog for its merchant, plus a DTO with public fields that carries name, level, price
 * and currency but no ID, category or shop.
 */
namespace Gameplay {
    public sealed class ShopItem {
        public ShopItem(string name, int level, int price, CoroutineTarget currency, Constants.ShopItemCategory category, Merchant shop) {
            // The ID is requested from the catalog for the given merchant rather than passed in,
            // so callers cannot choose it.
            ID = Data.Catalog.GetNextItemId(shop);
            Name = name;
            Level = level;
            Price = price;
            Currency = currency;
            Category = category;
            Shop = shop;
        }

        public int ID { get; private set; }

        public Constants.ShopItemCategory Category { get; private set; }

        public Merchant Shop { get; private set; }

        public string Name { get; private set; }

        public int Level { get; private set; }

        public int Price { get; private set; }

        public CoroutineTarget Currency { get; private set; }
    }

    public sealed class ShopItemDto {
        public int Level;
        public int Price;
        public CoroutineTarget Currency;
        /// <summary>
        /// The constructor always overwrites this empty default with its argument, which may be
        /// null.
        /// </summary>
        public string Name = string.Empty;

        public ShopItemDto(string name, int level, int price, CoroutineTarget currency) {
            Name = name;
            Level = level;
            Price = price;
            Currency = currency;
        }
    }
}
