/// <summary>
/// Enemy kind, as listed in the wave tables; SpawnZombies maps each to its pool.
/// </summary>
public enum ZombieKind
{
	Zombie = 0,
	Zombie2 = 1,
	Zombie3 = 2,
	Zombie4 = 3,
	Zombie5 = 4,
	Fat = 5,
	Runner = 6,
	Jumper = 7,
	ZombieVariant = 8
}
