/*
 * Runs an enemy's death and resets it for reuse. Die marks it dead, stops movement and attack,
 * plays a tinted blood clip and particles, and registers OnDieComplete for the clip's end.
 * OnDieComplete spawns a pooled blood splash and starts FadeOut, which lowers the sprite alpha
 * linearly over BLOOD_STAY_TIME and then calls FinishDeath. FinishDeath reports the kill, restores
 * color, sprite, position, life and components, and returns the object to the pool. Start caches
 * the components that Die uses.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public class Zombie3Death : EnemyDeath 
{
    protected tk2dAnimatedSprite AnimatedSprite;
    
    private Zombie3Movement movementScript;
    private Zombie3Attack attackScript;
    private EnemyInfo enemyInfo;
    private ParticleSystem particle;
    
    private InjureType cachedInjureType = InjureType.Headshot;
    /// <summary>
    /// Restored in FinishDeath because Die multiplies the particle start color by the sprite color,
    /// so each reuse would otherwise tint it again.
    /// </summary>
    Color startPSColor = new Color(36/255f, 0/255f, 216/255f, 255/255f);
    
    private void Start()
    {
        AnimatedSprite = GetComponent<tk2dAnimatedSprite>();
        movementScript = GetComponent<Zombie3Movement>();
        attackScript = GetComponent<Zombie3Attack>();
        enemyInfo = GetComponent<EnemyInfo>();
        particle = transform.FindChild("Particle").particleSystem;
    }
    
    public override void Die(InjureType injureType)
    {
        // isDead blocks repeated deaths until FinishDeath clears it.
        if(isDead) return;
        
        cachedInjureType = injureType;
        
        isDead = true;
        
        // An enemy left of the center plays the Right variant: x = -3 with a center x of 0 gives
        // ZombieDeathRight.
        GetComponent<FXPlayer>().Play("ZombieDeath"+((transform.position.x < LevelManager.Instance.LevelCenter.x) ? "Right" : "Left"));
        
        movementScript.enabled = false;
        attackScript.enabled = false;
        
        LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
        
        AnimatedSprite.Play("Zombie3Blood");
        // Pushes the enemy one unit along +z; FinishDeath adds Vector3.back to undo this.
        transform.position += Vector3.forward;
        Color c = AnimatedSprite.color;
        c.a = 1;
        AnimatedSprite.color = c;
        AnimatedSprite.Resume();
        
        AnimatedSprite.animationCompleteDelegate = OnDieComplete;
        
        particle.startColor = particle.startColor * AnimatedSprite.color;
        particle.Play();
    }
    
    private void OnDieComplete(tk2dAnimatedSprite _animSprite, int _index)
    {
        GameObject splash = PoolManager.Spawn("BloodSplash");
        splash.transform.position = transform.position + Vector3.forward *0.01f;
        splash.transform.RotateAround(Vector3.forward, Localizer.RandomUtil.Range(0,360));
        splash.GetComponent<tk2dSprite>().color = AnimatedSprite.color;
        StartCoroutine(FadeOut(Constants.BLOOD_STAY_TIME));
    }
    
    IEnumerator FadeOut(float time)
    {
        float elapsed = 0;
        Color bloodColor = AnimatedSprite.color;
        do
        {
            // The clamp keeps elapsed from passing time, so alpha ends at exactly 0: with time 2
            // and elapsed 1, alpha is 0.5.
            elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
            
            // A zero duration gives alpha 0 at once instead of dividing by zero.
            float targetAlpha = (time == 0) ? 0 : 1-elapsed/time;
            bloodColor.a = targetAlpha;
            
            AnimatedSprite.color = bloodColor;
            
            yield return null;
            
            // FinishDeath runs only after the yield, so the frame with alpha 0 is shown first, and
            // the loop then ends.
            if(elapsed >= time)
            {
                FinishDeath();
            }
        }
        while(elapsed < time);
        
    }
    
    public override void FinishDeath()
    {
        if(AnimatedSprite == null) return;
        
        LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
        
        // Any time scale other than 1 reports the kill with no power-up drop instead of the enemy's
        // own drop.
        if(Time.timeScale == 1)
        {
            LevelManager.Instance.HandleEnemyKilled((Vector2)transform.position, cachedInjureType == InjureType.Headshot, enemyInfo.ScoreValue, enemyInfo.EnemyType, enemyInfo.DropPowerUp, enemyInfo.DropChance, enemyInfo);
        }
        else
        {
            LevelManager.Instance.HandleEnemyKilled((Vector2)transform.position, cachedInjureType == InjureType.Headshot, enemyInfo.ScoreValue, enemyInfo.EnemyType, Constants.PowerUpType.None, 0f, enemyInfo);
        }
        
        // Cleared so that the pooled object can die again when it is next spawned.
        isDead = false;
        
        particle.Stop();
        particle.Clear();
        
        transform.position += Vector3.up * 0.4f + Vector3.back;
        
        AnimatedSprite.color = Color.black;
        AnimatedSprite.spriteId = AnimatedSprite.GetSpriteIdByName("Z3Idle00");
        
        enemyInfo.ResetEnemy();
        
        movementScript.enabled = true;
        attackScript.enabled = true;
        
        GetComponent<Life>().SetLife(Constants.REVIVE_HEALTH);
        
        // reset psColor
        particle.startColor = startPSColor;
        
        // Returned to the pool only after every reset above has been applied.
        GetComponent<PoolObject>().ReturnToPool();
    }
}
