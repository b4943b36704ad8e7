using UnityEngine;
using Gameplay;

/// <summary>
/// Deals fixed Damage to the player every attackInterval seconds while enabled.
/// </summary>
public class Zombie4Attack : EnemyAttack
{	
	protected override void OnEnable()
	{
		base.OnEnable();

		if(animatedSprite == null) 
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		
		if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("zombie-attack"))
			animatedSprite.Play("zombie-attack");
		animatedSprite.Resume();
	}
	
	void OnDisable(){
		animatedSprite.Pause();
	}
	
	// Update is called once per frame
	void Update () {
		attackTimer += Time.deltaTime;
		// The timer resets to zero instead of subtracting the interval, so any overshoot past the
		// interval is lost.
		if(attackTimer > attackInterval){
			LevelManager.Instance.PlayerHealth.TakeDamage (Damage, InjureType.NONE);
			attackTimer = 0;
		}
	}
}
