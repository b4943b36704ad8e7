using UnityEngine;

public static partial class Constants
{
	// Distance a kingpin's tested point is moved toward the blast centre (as Mine does for dogs).
	public const float KINGPIN_NORMALIZED_VELOCITY = 0.2f;
	// Weapon slot whose damage the flame hitbox deals: the flamethrower's.
	public const int STARTING_WEAPON_INDEX = (int)WeaponTypes.FlameThrower;
}
