using UnityEngine;

namespace Constants
{
    /// <summary>
    /// Members take values 0 through 8 in declared order; reordering changes stored numbers.
    /// </summary>
    public enum ShopItemCategory
    {
        Weapon,
        Health,
        Consumables,
        Cards,
        Misc,
        Offers,
        Dollars,
        EvilCoins,
        Extra
    }
}
