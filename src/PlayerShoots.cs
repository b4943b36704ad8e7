using UnityEngine;
using Gameplay;

/// <summary>
/// Fires the Armory's selected weapon from this player: turns toward the target, spawns the
/// projectile through WeaponBase and spends one round of the magazine, which reloads from a clip
/// or falls back to the SMG when it runs empty.
/// </summary>
public class PlayerShoots : WeaponBase
{
	private Quaternion restRotation;

	void Awake()
	{
		restRotation = transform.rotation;
	}

	public bool ShootAt(Vector2 target, Side side)
	{
		Armory armory = LevelManager.Instance.Weapons;
		int weapon = (int)armory.CurrentWeapon;
		// An empty magazine is reloaded (or the SMG taken) instead of firing.
		if (armory.CurrentAmmunition[weapon] <= 0)
		{
			armory.AddAmmunition(armory.CurrentWeapon, 0);
			return false;
		}

		// Bullets travel along their local up, so up is turned toward the target.
		Vector2 dir = target - (Vector2)transform.position;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f);

		bool fired = TryFire(armory.WeaponSlots[weapon], side, 0f, true);
		if (fired)
			armory.AddAmmunition(armory.CurrentWeapon, -1);
		return fired;
	}

	/// <summary>
	/// Turns the player back to where it stood at the start, as when a weapon is changed.
	/// </summary>
	public void ResetSpin()
	{
		transform.rotation = restRotation;
	}
}
