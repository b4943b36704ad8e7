using UnityEngine;
using Gameplay;

public class Zombie2Attack : EnemyAttack {

	protected override void OnEnable() {
		base.OnEnable ();
		if (spAnim == null) {
			spAnim = GetComponent<tk2dAnimatedSprite>();
		}
		if (spAnim.CurrentClip == null || !spAnim.CurrentClip.name.Equals(AnimationHash.Attack)) 
			spAnim.Play(AnimationHash.Attack);
		spAnim.Resume();

	}
	
	void OnDisable() {
	    spAnim.Pause(); 
	}

	void Update () {
		// Damage fires once per elapsed attackDelay and the timer resets to zero, dropping any
		// overshoot.
		attackTimer += Time.deltaTime;
		if (attackTimer > attackDelay) {
			LevelManager.Instance.PlayerHealth.Damage (_projectile, InjureType.Pacman);
			attackTimer = 0;
		}
	}
}
