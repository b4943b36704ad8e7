/*
 * Runs one enemy's attack. Enabling it starts or resumes its attack clip, fixes its z depth and
 * reads a starting shot flag from a table. Each frame the timer advances, and once it passes the
 * interval the enemy plays a shot effect and damages the player.
 */
using UnityEngine;
using Gameplay;

public class FatAttack : EnemyAttack
{
	private bool _alreadyShoot = false;
	
	protected override void OnEnable()
	{
		base.OnEnable();

		if (animatedSprite == null)
		{
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}

		if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("FatAttack"))
		{
			animatedSprite.Play("FatAttack");
		}
		
		animatedSprite.Resume();
		
		Vector3 newPosition = transform.position;
		newPosition.z = -0.55f;
		gameObject.transform.position = newPosition;
		
		_alreadyShoot = ValueTable.GetInt(5072) != 0;
	}

	void OnDisable()
	{
		animatedSprite.Pause();
	}

	private void Update()
	{
		attackTimer += Time.deltaTime;

		if (!_alreadyShoot)
		{
			if (attackTimer > attackInterval)
			{
				// The flag is re-read from a table entry, so further shots happen only while that
				// entry is zero.
				_alreadyShoot = ValueTable.GetInt(5076) != 0;
				
				GetComponent<FXPlayer>().Play("FatShoot");
				LevelManager.Instance.PlayerHealth.TakeDamage(Damage, (InjureType)ValueTable.GetInt(5080));
				
				// put pass time returnto negatif value so that nex hot is not instant
				attackTimer = -2;
			}
		}
	}
}
