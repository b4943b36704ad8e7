using UnityEngine;

/// <summary>
/// Base of the enemy attacks: while enabled, a subclass hurts the player by Damage each time
/// attackTimer passes attackInterval.
/// </summary>
public abstract class EnemyAttack : MonoBehaviour
{
	public int Damage = 1;
	public float attackInterval = 1f;
	public string ANIM_NAME_ATTACK;
	protected float attackTimer;
	protected tk2dAnimatedSprite animatedSprite;

	protected virtual void OnEnable()
	{
		if (animatedSprite == null)
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
	}
}
