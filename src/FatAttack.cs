using UnityEngine;
using Gameplay;

public class FatAttack : EnemyAttack
{
	private bool _alreadyShoot = false;
	
	protected override void OnEnable()
	{
		base.OnEnable();

		if (_animator == null)
		{
			_animator = GetComponent<tk2dAnimatedSprite>();
		}

		if (_animator.CurrentClip == null || !_animator.CurrentClip.name.Equals("FatAttack"))
		{
			_animator.Play("FatAttack");
		}
		
		// Resumes the sprite paused in OnDisable, because pooled enemies are disabled and
		// re-enabled rather than recreated.
		_animator.Resume();
		
		Vector3 newPosition = transform.position;
		newPosition.z = -0.55f;
		gameObject.transform.position = newPosition;
		
		_alreadyShoot = ValueTable.GetInt(5072) != 0;
	}

	void OnDisable()
	{
		_animator.Pause();
	}

	private void Update()
	{
		_time += Time.deltaTime;

		if (!_alreadyShoot)
		{
			if (_time > _coolDown)
			{
				// After the first hit, this table value decides whether later hits happen; zero
				// keeps the attack repeating every cooldown.
				_alreadyShoot = ValueTable.GetInt(5076) != 0;
				
				GetComponent<FXPlayer>().Play("FatShoot");
				LevelManager.Instance.PlayerHealth.TakeDamage(_damage, (InjureType)ValueTable.GetInt(5080));
				
				// put pass time returnto negatif value so that nex hot is not instant
				_time = -2;
			}
		}
	}
}
