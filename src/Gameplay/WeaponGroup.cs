namespace Gameplay
{
	/// <summary>
	/// Pairs a weapon type with its fire settings. The array reference is kept as passed.
	/// </summary>
	public sealed class WeaponGroup
	{
		public Constants.WeaponTypes WeaponType;
		public FireSettings[] Entries;

		public WeaponGroup(Constants.WeaponTypes weaponType, FireSettings[] entries)
		{
			WeaponType = weaponType;
			Entries = entries;
		}
	}
}
