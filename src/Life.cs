using UnityEngine;

/// <summary>
/// Health of an enemy. A hit that takes it to zero or below hands the enemy to its EnemyDeath.
/// </summary>
public class Life : MonoBehaviour
{
	public int health = 2;

	public virtual void TakeDamage(int damage, InjureType injureType)
	{
		EnemyDeath death = GetComponent<EnemyDeath>();
		// Hits on a dying enemy count for nothing.
		if (death != null && death.isDead)
			return;
		EnemyInfo info = GetComponent<EnemyInfo>();
		if (info != null)
			info.RecordInjury(injureType);
		health -= damage;
		if (health <= 0 && death != null)
			death.Die(injureType);
	}

	/// <summary>
	/// Sets the health the enemy has on its next spawn.
	/// </summary>
	public void SetLife(int value)
	{
		health = value;
	}

	public void AddLife(int value)
	{
		health += value;
	}
}
