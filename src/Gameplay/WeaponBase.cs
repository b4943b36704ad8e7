/*
 * Spawns pooled bullets on a time gate and gives each one a random spread. Update adds frame time
 * to elapsedTime. TryFire checks canFire and whether elapsedTime has reached the interval in the
 * given FireSettings, then spawns a bullet and resets the timer. SpawnBullet takes the bullet from
 * PoolManager and starts it with a rotation from ComputeSpreadRotation. FireSettings is a plain
 * holder of firing parameters that is passed into each call.
 */
using System;
using UnityEngine;

namespace Gameplay
{
	public abstract class WeaponBase: MonoBehaviour
	{
		/// <summary>
		/// Seconds since the last shot. TryFire compares it with fireInterval and sets it back
		/// after each shot.
		/// </summary>
		protected float elapsedTime;
		/// <summary>
		/// Once a shot clears this flag, only ResetCooldown sets it again.
		/// </summary>
		protected bool canFire;
		protected tk2dSprite sprite;
		
		protected WeaponBase()
		{
			canFire = true;
		}
		
		// Update is called once per frame
		protected virtual void Update ()
		{
			elapsedTime += Time.deltaTime;
		}
		
		/// <summary>
		/// Returns true whenever the flag and interval checks pass, whatever SpawnBullet returns. A
		/// blocked call leaves elapsedTime growing, so a later call fires at once.
		/// </summary>
		public virtual bool TryFire(FireSettings item, Side side, float newRot, bool isAuto)
		{
			bool didShoot = false;
			if(canFire)
			{
				if(elapsedTime >= item.fireInterval)
				{
					SpawnBullet(item, side, newRot, 0, isAuto);
					// With autoReload false the weapon stays locked after this shot until
					// ResetCooldown is called.
					canFire = item.autoReload;
					float newElapsed;
					if(elapsedTime / item.fireInterval == 1)
					{
						newElapsed = elapsedTime % item.fireInterval;
					}
					else
					{
						newElapsed = 0;
					}
					elapsedTime = newElapsed;
					didShoot = true;

				}
			}
			return didShoot;
		}
		
		public virtual void ResetCooldown()
		{
			canFire = true;
		}

		/// <summary>
		/// Asks the pool for an object named by the projectile type and starts it one unit along
		/// world forward from the weapon. Returns false when the pool gives nothing.
		/// </summary>
		protected virtual bool SpawnBullet(FireSettings item, Side side, float zRot, float finalZOffSet, bool isAuto)
		{
			GameObject bullet = PoolManager.Spawn(item.projectileType.ToString());
			if(bullet != null)
			{
				bullet.GetComponent<Bullet>().StartMoving(transform.position + UnityEngine.Vector3.forward, zRot, side, item.weaponType, item.pierceCount, item.isHoming, ComputeSpreadRotation(item, finalZOffSet), isAuto);
			}
			
			return (bullet != null);
		}
		
		/// <summary>
		/// Example: with WeaponSpread.maxAngle 10 and aimAngleOffset 0.25, spread is 7.5. The
		/// result is the weapon's rotation turned about z by a random value in the ±7.5 range plus
		/// finalZOffSet.
		/// </summary>
		protected Quaternion ComputeSpreadRotation(FireSettings item, float finalZOffSet)
		{
			float spread = WeaponSpread.maxAngle*(1f - item.aimAngleOffset);
			Quaternion rot = transform.rotation * Quaternion.Euler(Vector3.forward * (Localizer.RandomUtil.Range(spread, -spread) + (finalZOffSet)));
			
			return rot;
		}
	}
	
	/// <summary>
	/// Per-weapon firing parameters that TryFire, SpawnBullet and ComputeSpreadRotation read on
	/// every call.
	/// </summary>
	public sealed class FireSettings
	{
		public Constants.WeaponTypes weaponType;
		public int burstCount;
		public int magazineSize;
		public float fireInterval;
		public bool autoReload;
		public float spreadAngle;
		public float aimAngleOffset;
		public Constants.ProjectileTypes projectileType;
		public int pierceCount;
		public bool isHoming;
		
		public FireSettings(Constants.WeaponTypes _weaponType,
		              int _burstCount, 
		              int _magazineSize, 
		              float _fireInterval, 
		              bool _autoReload, 
		              float _spreadAngle,
		              float _aimAngleOffset,
		              Constants.ProjectileTypes _projectileType,
		              int _pierceCount,
			          bool _isHoming)
		{
			weaponType = _weaponType;
			burstCount = _burstCount;
			magazineSize = _magazineSize;
			fireInterval = _fireInterval;
			autoReload = _autoReload;
			spreadAngle = _spreadAngle;
			aimAngleOffset = _aimAngleOffset;
			projectileType = _projectileType;
			pierceCount = _pierceCount;
			isHoming = _isHoming;
		}
	}
}
