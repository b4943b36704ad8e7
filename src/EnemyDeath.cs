using UnityEngine;

/// <summary>
/// Base of the enemy deaths: Die starts the death, FinishDeath reports the kill and returns the
/// enemy to its pool.
/// </summary>
public abstract class EnemyDeath : MonoBehaviour
{
	// Set by Die and cleared by FinishDeath, so repeated hits kill once.
	public bool isDead;
	public string DEATH_SPRITE_NAME;

	public abstract void Die(InjureType injureType);

	public virtual void FinishDeath()
	{
		GetComponent<PoolObject>().ReturnToPool();
	}

	/// <summary>
	/// Kills the enemy from outside, as a special attack does.
	/// </summary>
	public void Trigger()
	{
		Die(InjureType.None);
	}

	/// <summary>
	/// Freezes the enemy where it stands: it neither moves nor attacks.
	/// </summary>
	public void Stop()
	{
		foreach (EnemyMovement movement in GetComponents<EnemyMovement>())
			movement.enabled = false;
		foreach (EnemyAttack attack in GetComponents<EnemyAttack>())
			attack.enabled = false;
	}
}
