using UnityEngine;
using Gameplay;

public class ZombieAttack : EnemyAttack {
	/// <summary>
	/// Same clip guard as the runner: replay only when switching from another clip.
	/// </summary>
	protected override void OnEnable(){
		base.OnEnable ();
		if(animatedSprite == null){
			animatedSprite = GetComponent<tk2dAnimatedSprite>();			
		}
		if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("zombieAttack"))
		{
			animatedSprite.Play("zombieAttack");
		}
		animatedSprite.Resume ();
	}
	void OnDisable(){
		animatedSprite.Pause ();
	}
	void Update () {
		// Damage lands once attackTimer passes attackInterval, then the timer resets to a table
		// value rather than subtracting the overshoot.
		attackTimer += Time.deltaTime;
		if (attackTimer > attackInterval) {
            LevelManager.Instance.PlayerHealth.TakeDamage(Damage, (InjureType)ValueTable.GetInt(6056));
            attackTimer = ValueTable.GetFloat(6060);
		}
	}
}
