public static partial class Constants
{
	// Seconds a Zombie3 corpse takes to fade.
	public const float BLOOD_STAY_TIME = 0.5f;
	// Health a Zombie3 comes back with from the pool.
	public const int REVIVE_HEALTH = 2;
	// Zombie3 speed range, units per second.
	public const float slowMovementSpeed = 1.5f;
	public const float fastMovementSpeed = 2.5f;
	public const float gridSize = 1f;
}
