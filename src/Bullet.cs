/*
 * Moves a pooled projectile along its local up axis, damages whatever trigger collider it enters,
 * and hands itself back to its PoolObject. StartMoving must run first, because Update and
 * OnTriggerEnter act only while isMoving is set. ReturnToPool clears that flag. Update keeps
 * calling ReturnToPool on every frame while the bullet is outside the tested screen extents, until
 * its sound has finished.
 */
using System;

using UnityEngine;
using Gameplay;

public class Bullet : MonoBehaviour
{
	#region Methods
	protected virtual void Update()
	{
		if (isMoving)
		{
			transform.Translate(Vector3.up * Time.deltaTime * speed);
		}
		if ((transform.position.x > tk2dCamera.inst.ScreenExtents.xMax) || (transform.position.x < tk2dCamera.inst.ScreenExtents.xMin)
			|| (transform.position.y > tk2dCamera.inst.ScreenExtents.yMin) || (transform.position.y < tk2dCamera.inst.ScreenExtents.yMax))
		{
			ReturnToPool();
		}
	}

	public virtual void StartMoving(Vector3 position, float distance, Side side, Constants.WeaponTypes type, int damage,
		bool piercing, Quaternion rotation, bool shooterIsPlayer)
	{
		isMoving = true;
		if (fxPlayer == null)
		{
			fxPlayer = GetComponent<FXPlayer>();
		}
		transform.position = position;
		transform.rotation = rotation;
		this.damage = damage;
		this.piercing = piercing;
		isShootedByPlayer = shooterIsPlayer;
		thisWeaponType = type;
		// Laser shots keep the sprite hidden, but the bullet still moves and collides.
		renderer.enabled = thisWeaponType != Constants.WeaponTypes.LASER;
		// This runs after the rotation is set, so the spawn offset follows the firing direction.
		transform.Translate(Vector3.up * distance);
		fxPlayer.Play((Constants.Prefabs.Sfx + side + type).ToLower());
		if (isShootedByPlayer)
		{
			LevelManager.Instance.PlayerStats.Stats.IncrementSampleCount();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (isMoving)
		{
			// Every collider the bullet can hit is expected to carry a Life component.
			other.GetComponent<Life>().TakeDamage(damage, (InjureType)this.thisWeaponType);
			if (other.GetComponent<ImpactBlood>() != null)
			{
				other.GetComponent<ImpactBlood>().PlayImpact(transform, this.thisWeaponType);
			}
			if (!piercing)
			{
				ReturnToPool();
			}
			if (isShootedByPlayer)
			{
				LevelManager.Instance.PlayerStats.Stats.AddSampleTotal();
				// Clearing the flag keeps a piercing bullet from counting more than one hit for
				// the player.
				isShootedByPlayer = false;
			}
		}
	}

	public void ReturnToPool()
	{
		if ((fxPlayer == null) || (! fxPlayer.IsPlaying))
		{
			GetComponent<PoolObject>().ReturnToPool();
		}
		// Only the first call after a shot hides, stops and shifts the bullet, so repeated calls
		// while a sound plays do not move it again.
		if (isMoving)
		{
			renderer.enabled = false;
			isMoving = false;
			transform.Translate(Vector3.up * ValueTable.GetFloat(55522));
			GetComponent<tk2dSprite>().color = Color.white;
		}
	}
	#endregion

	#region Fields
	protected int damage;
	protected bool piercing;
	protected FXPlayer fxPlayer;
	private bool isShootedByPlayer;
	protected bool isMoving;
	public int speed;
	private Constants.WeaponTypes thisWeaponType;
	#endregion
}
