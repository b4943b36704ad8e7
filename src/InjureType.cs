/// <summary>
/// What hurt an actor. The first values follow Constants.WeaponTypes, since a weapon type is cast
/// to this; several names are spellings of one value.
/// </summary>
public enum InjureType
{
	None = -1,
	NONE = -1,
	BULLET = 0,
	Shotgun = 1,
	FLAME = 3,
	Fire = 3,
	FLAMETHROWER = 3,
	Laser = 4,
	Turret = 5,
	Melee = 6,
	MELEE = 6,
	Grenade = 7,
	Kamikaze = 8,
	Mine = 9,
	Electric = 10,
	Explosion = 11,
	EXPLOSIVE = 11,
	BOMB = 11,
	Player = 12,
	Pacman = 13,
	Normal = 14,
	Headshot = 15
}
