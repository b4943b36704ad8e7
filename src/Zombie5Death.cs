/*
 * Runs a pooled zombie's death in stages that share isDead. Die ignores repeats, plays a hit
 * effect chosen by which side of the level centre the zombie is on, disables movement and attack,
 * plays the death clip at full alpha and tints the hit particles. When the clip completes, a
 * skeleton is spawned under the body and the sprite fades over a quarter second; FinishDeath then
 * reports the kill, clears isDead, resets sprite, life and particles, and returns the object to
 * its pool.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public class Zombie5Death : EnemyDeath{
	
	protected tk2dAnimatedSprite sprite;
	private Zombie5Movement zombieMovement;
	private Zombie5Attack zombieAttack;
	private EnemyInfo enemyInfo;
	
	private ParticleSystem particles;
	
	private InjureType cachedDamageElement = InjureType.NONE;
	
    /// <summary>
    /// Opaque white start colour for the particles, restored in FinishDeath after Die multiplies in
    /// the sprite colour.
    /// </summary>
    private Color cachedLocalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	private void Start() {
		sprite = GetComponent<tk2dAnimatedSprite>();
		zombieMovement = GetComponent<Zombie5Movement>();
		zombieAttack = GetComponent<Zombie5Attack>();
		enemyInfo = GetComponent<EnemyInfo>();
		
		particles = transform.FindChild("HitEffect").particleSystem;
	}
	
	public override void Die(InjureType injureType) {
		if(isDead){
			return;
		}
		
		cachedDamageElement = injureType;
		isDead = true;
		
		FXPlayer fxPlayer = GetComponent<FXPlayer>();
		string prefix = "Zombie5HitEffect";
		string side;
		// A zombie left of the centre gets the "Right" effect variant, otherwise "Left".
		if(transform.position.x < LevelManager.Instance.LevelCenter.x){
			side = "Right";
		}else{
			side = "Left";
		}
		fxPlayer.Play(prefix + side + "Var");
		
		zombieMovement.enabled = false;
		zombieAttack.enabled = false;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		
		sprite.Play("Zombie5Death");
		
		// Pushes the body one unit along z; FinishDeath moves it back with Vector3.back.
		transform.position += Vector3.forward;
		
		Color alpha = sprite.color;
		alpha.a = 1.0f;
		sprite.color = alpha;
		
		sprite.Resume();
		
		sprite.animationCompleteDelegate = OnAlphaDeathAnimationCompleted;
		
		// Tints the particles with the opaque sprite colour; FinishDeath restores cachedLocalColor
		// so the tint does not build up across reuses.
		particles.startColor *= sprite.color;
		particles.Play();
	}
	
	private void OnAlphaDeathAnimationCompleted(tk2dAnimatedSprite animSprite, int clipId) {
		// The handler stays set after FinishDeath, so a clip ending on the living zombie is ignored.
		if(!isDead){
			return;
		}
		GameObject skeleton = PoolManager.Spawn("Skeleton");
		// Offset 0.1 along z so the skeleton sits behind the fading body.
		skeleton.transform.position = transform.position + Vector3.forward * 0.1f;
		skeleton.transform.RotateAround(Vector3.forward, Localizer.RandomUtil.Range(0.0f, 360.0f));
		
		skeleton.GetComponent<tk2dSprite>().color = sprite.color;
		StartCoroutine(Fade(0.25f));
	}
	
	private IEnumerator Fade(float time) {
		float totalTime = 0.0f;
		Color localColor = sprite.color;
		
		do{
   			// Clamped so the last frame hits exactly time: with 0.25 and frames of 0.1, alpha goes
   			// 0.6, 0.2, then 0 and the loop ends.
   			totalTime = Mathf.Min(totalTime + Time.deltaTime, time);
			
			// Guards the division below; with zero time the alpha drops to 0 after a single frame.
			if(time == 0.0f){
				//normally, 0 time to fade means instant fade, so set alpha ASAP to its end value
				localColor.a = 0.0f;
			}else{
				localColor.a = 1.0f - totalTime / time;
			}
			
			sprite.color = localColor;
			
			yield return null;
		}while(totalTime < time);
		
		FinishDeath();
	}
	
	public override void FinishDeath() {
		// A null sprite means Start has not run yet, so there is nothing to reset.
		if(sprite == null){
			return;
		}
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		
		// At any time scale other than 1 the power-up drop becomes SCORE with zero chance.
		if(Time.timeScale == 1.0f){
			LevelManager.Instance.HandleEnemyKilled(
				gameObject.transform.position,
				cachedDamageElement == InjureType.BULLET,
				enemyInfo.ScoreValue,
				enemyInfo.EnemyType,
				enemyInfo.DropPowerUp,
				enemyInfo.DropChance,
				enemyInfo
				);
		}else{
			LevelManager.Instance.HandleEnemyKilled(
					gameObject.transform.position,
					cachedDamageElement == InjureType.BULLET,
					enemyInfo.ScoreValue,
					enemyInfo.EnemyType,
					Constants.PowerUpType.SCORE,
					0.0f,
					enemyInfo
					);
		}
		
		isDead = false;
		
		particles.Stop();
		particles.Clear();
		
		transform.position += (Vector3.up * 0.02f + Vector3.back);
		sprite.color = Color.black;//forces reload, so animatedSprite.spriteId is properly set
		sprite.spriteId = sprite.GetSpriteIdByName(DEATH_SPRITE_NAME);
		
		enemyInfo.ResetEnemy();
		
		zombieMovement.enabled = false;
		zombieAttack.enabled = false;
		
		// Restores the zombie's life to 1 before the object goes back to the pool.
		GetComponent<Life>().SetLife(1);
		
		particles.startColor = cachedLocalColor;
		
		GetComponent<PoolObject>().ReturnToPool();
	}
}
