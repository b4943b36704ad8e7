using UnityEngine;
using Gameplay;

/// <summary>
/// Deals fixed damage to the player every attackInterval seconds while enabled.
/// </summary>
public class Zombie4Attack : EnemyAttack
{	
	protected override void OnEnable()
	{
		base.OnEnable();

		if(sprite == null) 
			sprite = GetComponent<tk2dAnimatedSprite>();
		
		if(sprite.CurrentClip == null || !sprite.CurrentClip.name.Equals("zombie-attack"))
			sprite.Play("zombie-attack");
		sprite.Resume();
	}
	
	void OnDisable(){
		sprite.Pause();
	}
	
	// Update is called once per frame
	void Update () {
		attackElapsed += Time.deltaTime;
		// The timer resets to zero instead of subtracting the interval, so any overshoot past the
		// interval is lost.
		if(attackElapsed > attackInterval){
			LevelManager.Instance.PlayerHealth.Attack (damage, InjureType.NONE);
			attackElapsed = 0;
		}
	}
}
