using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What an enemy is worth and drops when killed, and the ways it was hurt during this life.
/// </summary>
public class EnemyInfo : MonoBehaviour
{
	public ZombieKind EnemyType;
	public uint ScoreValue = 10;
	public Constants.PowerUpType DropPowerUp;
	public float DropChance;
	public float Radius = 0.5f;
	public Constants.ObjectiveType Type;
	public Constants.WeaponTypes type;

	private Constants.PowerUpType initialDropPowerUp;
	private float initialDropChance;
	private List<InjureType> injuries = new List<InjureType>();

	void Awake()
	{
		initialDropPowerUp = DropPowerUp;
		initialDropChance = DropChance;
	}

	void OnEnable()
	{
		if (!EnemyManager.enemies.Contains(gameObject))
			EnemyManager.enemies.Add(gameObject);
		// A spawned enemy starts walking; it attacks only once its movement hands over.
		foreach (EnemyMovement movement in GetComponents<EnemyMovement>())
			movement.enabled = true;
		foreach (EnemyAttack attack in GetComponents<EnemyAttack>())
			attack.enabled = false;
	}

	void OnDisable()
	{
		EnemyManager.enemies.Remove(gameObject);
	}

	public void RecordInjury(InjureType injureType)
	{
		injuries.Add(injureType);
	}

	/// <summary>
	/// The last way the enemy was hurt, when that was a weapon of its own kind: plain bullets and
	/// explosions give false, and the kill counts through HasInjureType instead.
	/// </summary>
	public bool TryGetInjureType(ref InjureType injureType)
	{
		if (injuries.Count == 0)
			return false;
		InjureType last = injuries[injuries.Count - 1];
		if (last == InjureType.BULLET || last == InjureType.Explosion)
			return false;
		injureType = last;
		return true;
	}

	public bool HasInjureType(InjureType injureType)
	{
		return injuries.Contains(injureType);
	}

	/// <summary>
	/// Clears this life's injuries and the drop the spawner set, before the enemy goes back to the
	/// pool.
	/// </summary>
	public void ResetEnemy()
	{
		injuries.Clear();
		DropPowerUp = initialDropPowerUp;
		DropChance = initialDropChance;
	}
}
