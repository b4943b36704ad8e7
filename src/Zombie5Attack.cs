using UnityEngine;
using Gameplay;

public class Zombie5Attack : EnemyAttack
{
	protected override void OnEnable() {
		base.OnEnable();
		
		if(animatedSprite == null){
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}
		
		if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(ANIM_NAME_ATTACK)){
			animatedSprite.Play(ANIM_NAME_ATTACK);
		}
		
		animatedSprite.Resume();
	}
	
	private void OnDisable()
	{
		animatedSprite.Pause();
	}
	
	void Update() {
		// Timer keeps its value across disable and enable, so a resumed attack may hit sooner than
		// a full delay.
		attackTimer += Time.deltaTime;
		
		// Strictly greater than, so one hit lands per attackInterval plus at most one frame.
		if(attackTimer > attackInterval){
			LevelManager.Instance.PlayerHealth.TakeDamage(Damage, InjureType.MELEE);
			
			attackTimer = 0.0f;
		}
	}
}
