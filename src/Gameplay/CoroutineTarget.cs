namespace Gameplay
{
    /// <summary>
    /// A currency, used as the index of PlayerController.InventoryCounts, of the HUD counters and
    /// of Data.Catalog.CurrencyNames. None is no in-game currency: such items are paid in real
    /// money through the store.
    /// </summary>
    public enum CoroutineTarget
    {
        Coins,
        Gems,
        None
    }
}
