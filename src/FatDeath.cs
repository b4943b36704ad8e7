/*
 * Plays out one enemy's death and then recycles the object. Die picks a head or brain variant from
 * the enemy's side of the level centre, stops its movement and attack, starts the death clip and
 * schedules a juice particle burst. When a clip completes, a pooled "Fat" object is spawned at the
 * enemy's place and the sprite fades out over 0.3 seconds. FinishDeath then reports the kill,
 * restores state and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public class FatDeath : EnemyDeath
{
	protected tk2dAnimatedSprite sprite;
	private FatMovement _movement;
	private FatAttack _attack;
	private FatLife _life;
	private EnemyInfo _enemyInfo;
	private ParticleSystem _deathJuiceParticle;
	private InjureType _deathType = InjureType.None;
	private Color _brainColor = new Color(1, 160.0f / 255.0f, 165.0f / 255.0f, 1);
	private ButtonId _bodyPartType = ButtonId.None;
	
	private void Start()
	{
		sprite = GetComponent<tk2dAnimatedSprite>();
		_movement = GetComponent<FatMovement>();
		_attack = GetComponent<FatAttack>();
		_life = GetComponent<FatLife>();
		_enemyInfo = GetComponent<EnemyInfo>();
		// Expects the death juice particle system to be the third child of this object.
		_deathJuiceParticle = transform.GetChild(2).particleSystem;
	}
	
	public override void Die(InjureType injureType)
	{
		// Ignores further hits while the death animation plays; FinishDeath clears the flag.
		if (isDead)
			return;
		
		_deathType = injureType;
		isDead = true;
		
		// For example, left of the level centre gives Head and the effect FatHit1_Dead, while
		// right of it or exactly at it gives Brain and FatHit2_Dead.
		_bodyPartType = transform.position.x < LevelManager.Instance.LevelCenter.x ?
							ButtonId.Head : ButtonId.Brain;


		base.GetComponent<FXPlayer>().Play("FatHit" + (_bodyPartType == ButtonId.Brain ? "2" : "1") + "_Dead");

		_life.ShowAttackMessage(_bodyPartType);
		_movement.enabled = false;
		_attack.enabled = false;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		
		sprite.Play(StringTable.GetString(6231));
		// Pushes the body one unit back in z while dying; FinishDeath moves it forward by that same
		// unit.
		transform.position += Vector3.forward;
		
		Color newColor = sprite.color;
		newColor.a = 1;
		sprite.color = newColor;
		sprite.Resume();
		
		// The handler checks isDead, so clips completing after FinishDeath are ignored.
		sprite.animationCompleteDelegate = HandleStateAnimatorOnAnimationCompleteDelegate;
		StartCoroutine(PlayDeathJuiceAfter(1.276f));
	}
	
	private IEnumerator PlayDeathJuiceAfter(float delay)
	{
		// Tints by the sprite colour right away, before the delay starts.
		_deathJuiceParticle.startColor = _deathJuiceParticle.startColor * sprite.color;

		yield return new WaitForSeconds(delay);

		_deathJuiceParticle.Play();
	}
	
	private void HandleStateAnimatorOnAnimationCompleteDelegate(tk2dAnimatedSprite source, int clipId)
	{
		if (!isDead)
			return;

		GameObject obj = PoolManager.Spawn("Fat");
		obj.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		obj.transform.rotation = transform.rotation;
		obj.GetComponent<tk2dSprite>().color = sprite.color;
		StartCoroutine(DoFade(0.3f));
	}
	
	private IEnumerator DoFade(float duration)
	{
		float counter = 0;
		Color lerpedColor = sprite.color;
		
		do
		{
			counter = Mathf.Min(counter + Time.deltaTime, duration);
			
			// Alpha falls linearly from 1 to 0: with 0.3 seconds, 0.15 elapsed gives 0.5. A zero
			// duration sets alpha to 0 at once and avoids dividing by zero.
			lerpedColor.a = duration == 0 ? 0 : 1 - counter / duration;
			sprite.color = lerpedColor;

			yield return null;
		}
		while (counter < duration);

		FinishDeath();
	}

	public override void FinishDeath()
	{
		// Returns early if Start has not run yet.
		if (sprite == null)
			return;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());

		// While time is stopped, the enemy's own drop settings are used; otherwise the drop type
		// and chance come from table entries.
		if (Time.timeScale == 0)
		{
			LevelManager.Instance.HandleEnemyKilled(transform.position, _deathType == InjureType.Laser,
									   _enemyInfo.ScoreValue, _enemyInfo.EnemyType, _enemyInfo.DropPowerUp, _enemyInfo.DropChance, _enemyInfo);
		}
		else
		{
			LevelManager.Instance.HandleEnemyKilled(transform.position, _deathType == InjureType.Laser,
									   _enemyInfo.ScoreValue, _enemyInfo.EnemyType, (Constants.PowerUpType)ValueTable.GetInt(5152), ValueTable.GetFloat(5156), _enemyInfo);
		}
		
		isDead = false;
		_deathJuiceParticle.Stop();
		_deathJuiceParticle.Clear();
		
		transform.position += new Vector3(0, 0.2f, -1f);
		
		sprite.Stop();
		sprite.color = Color.black;
		// Leaves a black husk frame showing once the clip is stopped.
		sprite.spriteId = sprite.GetSpriteIdByName("Husk");
		_enemyInfo.ResetEnemy();
		
		_deathType = InjureType.None;
		
		_movement.enabled = false;
		_attack.enabled = false;
		
		// Life is reset to 1 so the object can be reused from the pool.
		GetComponent<Life>().SetLife(1);
		// Resets the colour that PlayDeathJuiceAfter multiplied by the sprite colour.
		_deathJuiceParticle.startColor = _brainColor;
		transform.FindChild("DeathJuice").GetChild(0).GetComponent<ParticleSystem>().startColor = _brainColor;

		// Release fat object to the pool manager (Add to pool !)
		GetComponent<PoolObject>().ReturnToPool();
	}
}
