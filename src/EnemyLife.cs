using UnityEngine;

/// <summary>
/// Base of the enemy lives that add their own effects to a hit.
/// </summary>
public abstract class EnemyLife : Life
{
	protected EnemyInfo enemyInfo;

	protected virtual void Start()
	{
		enemyInfo = GetComponent<EnemyInfo>();
	}
}
