using UnityEngine;
using Gameplay;

public class Zombie3Attack : EnemyAttack 
{
	protected override void OnEnable()
    {
        base.OnEnable();
        
        if(animatedSprite == null)
	    {
	        animatedSprite = GetComponent<tk2dAnimatedSprite>();
	    }
	    if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("Zombie3Idle"))
	    {
	        animatedSprite.Play("Zombie3Idle");
	    }
	    animatedSprite.Resume();
	}
	
	private void OnDisable()
	{
	    animatedSprite.Pause();
	}
	
	private void Update () 
	{
	    // Damage is applied only once the timer strictly exceeds attackInterval, so the first hit
	    // after enabling comes one full period later.
	    attackTimer += Time.deltaTime;
	    if(attackTimer > attackInterval)
	    {
	        LevelManager.Instance.PlayerHealth.TakeDamage(Damage, InjureType.Normal);
	        // Reset to zero rather than subtracting attackInterval, so time past the threshold is
	        // dropped.
	        attackTimer = 0;
	    }
	}
}
