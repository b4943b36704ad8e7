namespace Gameplay
{
    /// <summary>
    /// One stat row of a shop item: the localization key of its name and, per owned level, how
    /// many bars it fills.
    /// </summary>
    public sealed class ItemSlot
    {
        public string NameKey = string.Empty;
        public int[] LevelThresholds = new int[0];
    }
}
