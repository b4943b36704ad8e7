/*
 * Runs a jumper enemy's death once. Die picks a clown or martian side, plays sounds and the
 * explosion, enables a spawn flag and starts the DIE clip. The clip's completion spawns a pooled
 * body and fades the sprite over 0.7 seconds, after which FinishDeath reports the kill, resets the
 * object and returns it to the pool. isDead blocks repeat deaths until FinishDeath clears it.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public class JumperDeath : EnemyDeath
{
	protected tk2dAnimatedSprite Sprite;
    private JumperMovement jumperMovement;
    private JumperLife jumperLife;
    private EnemyInfo enemyInfo;
    private ParticleSystem explosion;
	/// <summary>
	/// Recorded by Die so FinishDeath can tell whether the player caused the kill.
	/// </summary>
	private InjureType injureType = InjureType.None;
	private Color whiteAlpha1 = new Color(1f, 1f, 1f, 1f);
	private ButtonId jumperColor = ButtonId.Clown;
	
	private void Start ()
	{
		Sprite = GetComponent<tk2dAnimatedSprite>();
        jumperMovement = GetComponent<JumperMovement>();
        jumperLife = GetComponent<JumperLife>();
        enemyInfo = GetComponent<EnemyInfo>();

        // The first child must carry the explosion particle system.
        explosion = transform.GetChild(0).particleSystem;
	}
	
	public override void Die(InjureType injureType)
	{
		// Hits during the death sequence are ignored until FinishDeath clears isDead.
		if (isDead)
			return;
			
		this.injureType = injureType;
		this.isDead = true;

        // Left of the level centre counts as clown; x equal to or right of it counts as martian.
        jumperColor = transform.position.x < LevelManager.Instance.LevelCenter.x ? ButtonId.Clown : ButtonId.Martian;
        GetComponent<FXPlayer>().Play(LevelManager.DeadBody + AudioTags.Body + (jumperColor == ButtonId.Clown ? AudioTags.Clown : AudioTags.Martian) + AudioTags.Death);
		jumperLife.PlayDeathEffect(jumperColor);

        if (jumperColor == ButtonId.Clown)
        {
            GameObject.Find(GameConstants.ENEMYGENERATOR).GetComponent<SpawnZombies>().AllowNormalSpawns = true;
        }
        else
        {
            GameObject.Find(GameConstants.ENEMYGENERATOR).GetComponent<SpawnZombies>().AllowAltSpawns = true;
        }

        // Movement stops so the body stays in place through the animation and fade.
        jumperMovement.enabled = false;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());

		Sprite.Play("DIE");
		// One unit back along z while dying; FinishDeath moves one unit forward again with its back
		// step.
		transform.position += Vector3.forward;
		
		// Alpha is forced to 1 so the fade in FadeDeadBody starts from full opacity.
		Color c = Sprite.color;
		c.a = 1f;
		Sprite.color = c;
		
		Sprite.Resume();
		// Animation completion drives the body spawn, fade and FinishDeath in turn.
		Sprite.animationCompleteDelegate = DeathAnimComplete;
		
		// Tints the explosion with the sprite colour; FinishDeath resets it to opaque white.
		explosion.startColor = explosion.startColor * Sprite.color;
		explosion.Play();
	}
	
	private void DeathAnimComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		// The pooled body is offset 0.001 along z from the jumper and takes its tint and rotation.
		GameObject deathBody = PoolManager.Spawn(PoolConstants.JumperBodyName);
		deathBody.transform.position = transform.position + Vector3.forward*0.001f;
		deathBody.transform.rotation = transform.rotation;
		deathBody.GetComponent<tk2dSprite>().color = Sprite.color;
		StartCoroutine(FadeDeadBody(0.7f));
		
	}
	
	IEnumerator FadeDeadBody(float maxTime)
	{
		float time = 0.0f;
		Color c = Sprite.color;
		
		do
		{
			// Time is clamped to maxTime so the last step lands on alpha 0; with 0.7 s, alpha is
			// 0.5 at 0.35 s.
			time = Mathf.Min(time + Time.deltaTime, maxTime);
			// A zero maxTime keeps the sprite opaque, and the loop ends after one frame.
			c.a = maxTime == 0 ? 1 : (1f - time/maxTime);
			Sprite.color = c;
			yield return null;
		}
		while (time < maxTime);
		FinishDeath();	
	}

	public override void FinishDeath()
	{
        // FinishDeath before Start has run has nothing to reset.
        if (Sprite == null)
		{
			return;
		}

		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		
		// Power-up drops are passed on only at normal time scale; otherwise None with a zero
		// chance is reported.
		if (Time.timeScale == 1)
		{
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, (injureType == InjureType.Player ? 1 : 0) == 1, enemyInfo.ScoreValue,
			                                      enemyInfo.EnemyType, enemyInfo.DropPowerUp, enemyInfo.DropChance, enemyInfo);
		}
		else
		{
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, (injureType == InjureType.Player ? 1 : 0) == 1, enemyInfo.ScoreValue, 
                                                  enemyInfo.EnemyType, Constants.PowerUpType.None, 0f, enemyInfo);
		}
		
		// Cleared so the pooled object can die again after reuse.
		isDead = false;
		
		explosion.Stop();
		explosion.Clear();
		
		// Undoes the z step from Die and raises the object 0.2 on y.
		transform.position += Vector3.up*0.2f + Vector3.back;
		Sprite.color = Color.black;
		Sprite.spriteId = Sprite.GetSpriteIdByName("JumperLookingFront");
		enemyInfo.ResetEnemy();
		jumperMovement.enabled = false;
		GetComponent<Life>().SetLife(0);
		jumperMovement.ResetState();

        explosion.startColor = whiteAlpha1;

        GetComponent<PoolObject>().ReturnToPool();

	}
}
