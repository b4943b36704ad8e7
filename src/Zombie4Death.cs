/*
 * Runs a zombie's death sequence and then recycles the zombie into its pool. Die freezes movement
 * and attack, plays the dead clip at reduced alpha and starts a tinted particle effect. When the
 * clip completes, the handler spawns an explosion and fades the sprite out over 0.3 seconds.
 * FinishDeath then reports the kill, undoes the visual changes, resets life and state, and returns
 * the object to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class Zombie4Death : EnemyDeath
{
	protected tk2dAnimatedSprite sprite;
	private Zombie4Movement movement;
	private Zombie4Attack attack;
	private EnemyInfo enemyInfo;
	private ParticleSystem mDeathEffect;
	private InjureType injureType = InjureType.NONE;
	private Color defaultColor = new Color(138 / 255f, 94 / 255f, 153 / 255f, 1);
	
	void Start () 
	{
		sprite = GetComponent<tk2dAnimatedSprite> ();
		movement = GetComponent<Zombie4Movement> ();
		attack = GetComponent<Zombie4Attack> ();
		enemyInfo = GetComponent<EnemyInfo> ();
		// This caches the particle system on a named child transform.
		mDeathEffect = transform.FindChild ("XXX").particleSystem;
	}

	public override void Die(InjureType injureType){
		// Repeated hits while dying are ignored until FinishDeath clears isDead.
		if (isDead)
			return;

		this.injureType = injureType;

		isDead = true;
		
		// The death effect's name depends on which side of the level center the zombie is on.
		this.GetComponent<FXPlayer>().Play("ZombieDeath" + (transform.position.x < LevelManager.Instance.LevelCenter.x ? "Left":"Right"));
		
		movement.enabled = false;
		attack.enabled = false;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());

        sprite.Play("dead");
		// This pushes the corpse one unit along z. FinishDeath moves it back by one unit.
		transform.position += Vector3.forward;
		
		Color c = sprite.color;
        c.a = 0.7f;
        sprite.color = c;
		sprite.Resume();
		sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(OnDeathAnimationComplete);
		
		// Multiplying the start color tints the particles by the sprite color. FinishDeath
		// restores defaultColor, so the tint doesn't compound across pooled reuses.
		mDeathEffect.startColor = mDeathEffect.startColor * sprite.color;
		mDeathEffect.Play();
	}

	void OnDeathAnimationComplete(tk2dAnimatedSprite animatedSprite, int clipId){
		// The handler stays set after FinishDeath, so a clip ending on the living zombie is ignored.
		if (!isDead)
			return;
		GameObject go = PoolManager.Spawn("Explosion1");
		// The explosion is placed one grid cell further along z than the corpse and given a random
		// spin.
		go.transform.position = transform.position + Vector3.forward * Constants.gridSize;
		go.transform.RotateAround(Vector3.forward, Localizer.RandomUtil.Range(0, 360));
		go.GetComponent<tk2dSprite>().color = sprite.color;
		StartCoroutine(FadeOut(0.3f));
	}

	IEnumerator FadeOut(float time){
		float t = 0;
		Color c = sprite.color;
		while(t < time)
		{
			// t is clamped to time, so the last frame reaches exactly zero alpha. With time 0.3,
			// alpha is 0.5 after 0.15 seconds. A time of zero skips the loop and finishes at once.
			t = Mathf.Min (t + Time.deltaTime, time);
			c.a = (time == 0)?0:1-t/time;
            sprite.color = c;
            yield return null;
		}
		FinishDeath ();
	}

	public override void FinishDeath(){
		// The guard returns early if Start has not cached the sprite.
		if (sprite == null)
			return;

		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		// At normal time scale, the enemy's own drop settings are used. Otherwise a GRENADE_2 drop
		// with chance 1 is passed instead.
		if (Time.timeScale == 1)
			LevelManager.Instance.HandleEnemyKilled ((Vector2)gameObject.transform.position, 
                                                                      injureType == InjureType.FLAMETHROWER, 
			                                                          enemyInfo.ScoreValue, 
			                                                          enemyInfo.EnemyType,
			                                                          enemyInfo.DropPowerUp,
			                                                          enemyInfo.DropChance,
			                                                          enemyInfo);
		else
			LevelManager.Instance.HandleEnemyKilled ((Vector2)gameObject.transform.position, 
			                                                         injureType == InjureType.FLAMETHROWER, 
			                                                         enemyInfo.ScoreValue, 
			                                                         enemyInfo.EnemyType,
		                                                        	 Constants.PowerUpType.GRENADE_2,
			                                                         1,
			                                                         enemyInfo);
		
		isDead = false;

        mDeathEffect.Stop();
        mDeathEffect.Clear();

		// This undoes the z push from Die and lifts the zombie slightly.
		transform.position += Vector3.up * 0.07f + Vector3.back;
		sprite.color = Color.black;
		sprite.spriteId = sprite.GetSpriteIdByName ("zombie-hi_0017");

		enemyInfo.ResetEnemy ();
		
		movement.enabled = false;
		attack.enabled = false;
		
		// Life goes back to 1 and both behaviours stay disabled until the pooled object is enabled
		// again.
		GetComponent<Life> ().SetLife (1);

        mDeathEffect.startColor = defaultColor;
		GetComponent<PoolObject>().ReturnToPool();
	}
}
