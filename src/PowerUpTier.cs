/// <summary>
/// Spawn way-point of a wave entry (the tier column of the power-up grid); (int)tier indexes
/// SpawnZombies' way-points, and its numbers come from the tables.
/// </summary>
public enum PowerUpTier
{
}
