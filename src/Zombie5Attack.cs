using UnityEngine;
using Gameplay;

public class Zombie5Attack : EnemyAttack
{
	protected override void OnEnable() {
		base.OnEnable();
		
		if(sprite == null){
			sprite = GetComponent<tk2dAnimatedSprite>();
		}
		
		if(sprite.CurrentClip == null || !sprite.CurrentClip.name.Equals(ANIM_NAME_ATTACK)){
			sprite.Play(ANIM_NAME_ATTACK);
		}
		
		sprite.Resume();
	}
	
	private void OnDisable()
	{
		sprite.Pause();
	}
	
	void Update() {
		// Timer keeps its value across disable and enable, so a resumed attack may hit sooner than
		// a full delay.
		lastShootTime += Time.deltaTime;
		
		// Strictly greater than, so one hit lands per DEFAULT_SHOOT_DELAY plus at most one frame.
		if(lastShootTime > DEFAULT_SHOOT_DELAY){
			LevelManager.Instance.PlayerHealth.Damage(damage, InjureType.MELEE);
			
			lastShootTime = 0.0f;
		}
	}
}
