namespace Gameplay
{
    /// <summary>
    /// Which shop a purchase goes through: the main shop, the in-level gem purchases, or the
    /// weapon selector.
    /// </summary>
    public enum Merchant
    {
        Default,
        Gems,
        Weapon
    }
}
