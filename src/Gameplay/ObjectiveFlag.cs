namespace Gameplay
{
    /// <summary>
    /// The group an objective belongs to, and the flag GameData keeps for that group. Groups come
    /// from the table by number; GameData.Flags holds GameData.FlagCount of them.
    /// </summary>
    public enum ObjectiveFlag
    {
        None,
        BuyExplosion,
        BALLOONFXMAX
    }
}
