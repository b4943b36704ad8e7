using UnityEngine;

public static partial class Constants
{
    /// <summary>
    /// Members take values 0 through 9 in declared order; reordering changes stored numbers.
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
        Extra,
        GrenadeLauncher,
        // Shares Misc's number: Armory also takes it as the weapon slot whose clip starts at 6.
        GrenadeMagazine = Misc
    }
}
