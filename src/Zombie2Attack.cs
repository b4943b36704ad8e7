using UnityEngine;
using Gameplay;

public class Zombie2Attack : EnemyAttack {

	protected override void OnEnable() {
		base.OnEnable ();
		if (animatedSprite == null) {
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}
		if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(AnimationHash.Attack)) 
			animatedSprite.Play(AnimationHash.Attack);
		animatedSprite.Resume();

	}
	
	void OnDisable() {
	    animatedSprite.Pause(); 
	}

	void Update () {
		// Damage fires once per elapsed attackInterval and the timer resets to zero, dropping any
		// overshoot.
		attackTimer += Time.deltaTime;
		if (attackTimer > attackInterval) {
			LevelManager.Instance.PlayerHealth.TakeDamage (Damage, InjureType.Pacman);
			attackTimer = 0;
		}
	}
}
