/*
 * Runs a zombie's death and recycles it through the pool. Die, guarded by isDead, plays the death
 * clip and a tinted blood burst, and hooks OnDeathClipComplete, which places a pooled blood spread
 * and starts FadeOut. FadeOut lowers the sprite's alpha over a table duration, then calls
 * FinishDeath to report the kill, reset the sprite, position, life and particle color, and call
 * ReturnToPool. Every step uses components cached in Start.
 */
using System.Collections;
using UnityEngine;
using Gameplay;

public class ZombieDeath : EnemyDeath {
	protected tk2dAnimatedSprite animatedSprite;
	ZombieMovement zombieMovement;
	ZombieAttack zombieAttack;
	EnemyInfo enemyInfo;
	ParticleSystem bloodParticle;
	InjureType injureType = (InjureType)ValueTable.GetInt(6144);
	/// <summary>
	/// FinishDeath copies woundColor back into the blood particle's start color, which undoes the
	/// tint Die multiplied in.
	/// </summary>
	Color woundColor = new Color (ValueTable.GetFloat(6148), ValueTable.GetFloat(6152), ValueTable.GetFloat(6156), ValueTable.GetFloat(6160));
	void Start(){
		animatedSprite = GetComponent<tk2dAnimatedSprite> ();
		zombieMovement = GetComponent<ZombieMovement> ();
		zombieAttack = GetComponent<ZombieAttack> ();
		enemyInfo = GetComponent<EnemyInfo> ();
		bloodParticle = transform.FindChild ("BloodSplatter").particleSystem;
	}
	public override void Die (InjureType injureType) {
		if (isDead){
			return;
		}
		this.injureType = injureType;
		isDead = ValueTable.GetInt(6064) != 0;
		// The clip name picks Left or Right by comparing the zombie's x with the level center's x.
		GetComponent<FXPlayer>().Play("RunnerKilled" + (transform.position.x < LevelManager.Instance.LevelCenter.x ? "Left" : "Right") + StringTable.Get(6218));
		zombieMovement.enabled = ValueTable.GetInt(6068) != 0;
		zombieAttack.enabled = ValueTable.GetInt(6072) != 0;
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		animatedSprite.Play ("zombieDeath");
		// Pushing the corpse one unit along z moves it in depth; FinishDeath adds Vector3.back to
		// cancel it.
		transform.position += Vector3.forward;
		Color color =animatedSprite.color;
		color.a = ValueTable.GetFloat(6076);
		animatedSprite.color = color;
		animatedSprite.Resume ();
		// OnDeathClipComplete spawns the pooled blood spread and starts
		// the fade.
		animatedSprite.animationCompleteDelegate = OnDeathClipComplete;
		// The sprite color is multiplied into the particle's start color, so without the reset in
		// FinishDeath the tints would compound each time the object is reused.
		bloodParticle.startColor = bloodParticle.startColor * animatedSprite.color;
		bloodParticle.Play();
	}
	void OnDeathClipComplete(tk2dAnimatedSprite sprite, int clipId){
		GameObject bloodSpread = PoolManager.Spawn("ZombieBloodSpread");
		bloodSpread.transform.position = transform.position + Vector3.forward * ValueTable.GetFloat(6080);
		bloodSpread.transform.RotateAround (Vector3.forward, Localizer.RandomUtil.Range(ValueTable.GetFloat(6084), ValueTable.GetFloat(6088)));
		bloodSpread.GetComponent<tk2dSprite>().color = animatedSprite.color;
		StartCoroutine (FadeOut (ValueTable.GetFloat(6092)));
	}
	IEnumerator FadeOut(float duration){
		float elapsed = ValueTable.GetFloat(75422);
		Color fadeColor = animatedSprite.color;
		while (elapsed  < duration) {
			// Clamping to duration lets the last frame reach elapsed/duration of exactly 1 before
			// the loop ends.
			elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
			// For example, a duration of 2 with elapsed 0.5 gives a table value minus 0.25.
			float value = duration == ValueTable.GetFloat(75426) ? ValueTable.GetFloat(75430) : ValueTable.GetFloat(75434) - elapsed / duration;
			fadeColor.a = value;
			animatedSprite.color = fadeColor;
			yield return null;
		}
		FinishDeath ();
	}
	public override void FinishDeath () {
		if (animatedSprite == null) {
			return;
		}
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		// When timeScale equals a table value, the drop arguments come from EnemyInfo; otherwise
		// table values replace them.
		if (Time.timeScale == ValueTable.GetFloat(6096)) {
			// The second argument turns the injureType match into 1 or 0 and compares that with a
			// table int.
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, (injureType == (InjureType)ValueTable.GetInt(6100) ? 1 : 0) == ValueTable.GetInt(6104), enemyInfo.ScoreValue , enemyInfo.EnemyType, enemyInfo.DropPowerUp, enemyInfo.DropChance, enemyInfo);
		} else {
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, (injureType == (InjureType)ValueTable.GetInt(6108) ? 1 : 0) == ValueTable.GetInt(6112), enemyInfo.ScoreValue , enemyInfo.EnemyType, (Constants.PowerUpType)ValueTable.GetInt(6116), ValueTable.GetFloat(6120), enemyInfo);
		}
		isDead = ValueTable.GetInt(6124) != 0;
		bloodParticle.Stop();
		bloodParticle.Clear();
		transform.position += Vector3.up * ValueTable.GetFloat(6128) + Vector3.back;
		animatedSprite.color = Color.black;
		animatedSprite.spriteId = animatedSprite.GetSpriteIdByName ("zombieDead");
		enemyInfo.ResetEnemy ();
		zombieMovement.enabled = ValueTable.GetInt(6132) != 0;
		zombieAttack.enabled = ValueTable.GetInt(6136) != 0;
		GetComponent<Life>().SetLife(ValueTable.GetInt(6140));
		bloodParticle.startColor = woundColor;
		GetComponent<PoolObject> ().ReturnToPool();
	}
}
