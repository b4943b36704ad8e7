/*
 * Pairs a weapon type with the fire settings array it was given, one entry per level.
 */
namespace Gameplay
{
	public sealed class WeaponLoadout
	{
		public Constants.WeaponTypes WeaponType;
		public FireSettings[] Levels;

		public WeaponLoadout(Constants.WeaponTypes weaponType, FireSettings[] entries)
		{
			WeaponType = weaponType;
			Levels = entries;
		}
	}
}
