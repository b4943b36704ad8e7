using UnityEngine;
using Gameplay;

public class Zombie3Attack : EnemyAttack 
{
	protected override void OnEnable()
    {
        base.OnEnable();
        
        if(spriteAnim == null)
	    {
	        spriteAnim = GetComponent<tk2dAnimatedSprite>();
	    }
	    if(spriteAnim.CurrentClip == null || !spriteAnim.CurrentClip.name.Equals("Zombie3Idle"))
	    {
	        spriteAnim.Play("Zombie3Idle");
	    }
	    spriteAnim.Resume();
	}
	
	private void OnDisable()
	{
	    spriteAnim.Pause();
	}
	
	private void Update () 
	{
	    // Damage is applied only once the timer strictly exceeds attackRate, so the first hit
	    // after enabling comes one full period later.
	    secondsElapsed += Time.deltaTime;
	    if(secondsElapsed > attackRate)
	    {
	        LevelManager.Instance.PlayerHealth.TakeDamage(damage, InjureType.Normal);
	        // Reset to zero rather than subtracting attackRate, so time past the threshold is
	        // dropped.
	        secondsElapsed = 0;
	    }
	}
}
