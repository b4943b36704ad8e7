using UnityEngine;
using System.Collections;
using Gameplay;

public class Zombie2Death : EnemyDeath {
	protected tk2dAnimatedSprite sprite;
	private Zombie2Movement _movement;
	private Zombie2Attack _attack;
	private EnemyInfo _enemyData;
	private ParticleSystem _poo;
	
	private InjureType _injureType = InjureType.Pacman;
	private Color _pooStartColor = new Color(208 / 255f, 208 / 255f, 208 / 255f, 1);

	void Start() {
		sprite = GetComponent<tk2dAnimatedSprite>();
		_movement = GetComponent<Zombie2Movement>();
		_attack = GetComponent<Zombie2Attack>();
		_enemyData = GetComponent<EnemyInfo>();
		_poo = (transform.FindChild ("ProjectilePooEmitter")).particleSystem;
	}

	public override void Die(InjureType injureType) {
		// Guards against repeat hits killing twice; FinishDeath clears the flag for reuse from the
		// pool.
		if (isDead) return;
		
		_injureType = injureType;
		isDead = true;
		
		FXPlayer fxPlayer = GetComponent<FXPlayer>();
		string prefix = StringTable.Get(6191);
		string side;
		if (transform.position.x < LevelManager.Instance.LevelCenter.x) {
			side = StringTable.Get(6198);
		} else {
			side = StringTable.Get(6207);
		}
		fxPlayer.Play(prefix + side + StringTable.Get(6218));
		
		_movement.enabled = false;
		_attack.enabled = false;
		
		LevelManager.Instance.ProgressTracker.RemoveEnemy(gameObject.GetInstanceID());
		
		sprite.Play(AnimationHash.DisappearDown);
		
		// Pushes the corpse back in depth so living enemies draw in front of it.
		transform.position += ( Vector3.forward ); // just to be sure that other enemy sprite can go behind, really?
		
		//first, make it disappear gradually
		Color objectColor = sprite.color;
		objectColor.a = 1f;
		sprite.color = objectColor;
		sprite.Resume ();
		
		sprite.animationCompleteDelegate = HandleAnimationComplete;
		
		// Tints the particles with the opaque sprite colour; FinishDeath restores the start colour
		// so the tint does not build up across reuses.
		_poo.startColor = _poo.startColor * sprite.color;
		
		_poo.Play ();
	}

	void HandleAnimationComplete (tk2dAnimatedSprite animatedSprite, int clipId) {
		GameObject remains = PoolManager.Spawn (StringTable.Get(6466));
		remains.transform.position = transform.position + (Vector3.forward * 0.1f);
		
		remains.transform.RotateAround (Vector3.forward, Localizer.RandomUtil.Range (0f, 360f));
		
		remains.GetComponent<tk2dSprite>().color = sprite.color;
		StartCoroutine ( FadeCorpseSpriteRoutine(0.5f));
	}
	
	IEnumerator FadeCorpseSpriteRoutine(float duration) {
		float t = 0;
		Color objectColor = sprite.color;
		// Alpha falls linearly from 1 to 0, e.g. at 0.25s of 0.5s it is 0.5; t is clamped so the
		// final frame hits exactly 0.
		while (t < duration) {
			t = Mathf.Min( t + Time.deltaTime, duration);
			
			if (duration == 0)  
				objectColor.a = 0;
			else
				objectColor.a = 1f - t / duration;
			
			//now apply to Sprite so we can see the fade occuring..
			sprite.color = objectColor;
			
			yield return null;
		}

		FinishDeath ();
	}

	public override void FinishDeath ()
	{
		// Returns if Start never ran, since the cached components would be unset.
		if (sprite == null) return;
		LevelManager.Instance.ProgressTracker.RemoveEnemy( gameObject.GetInstanceID() );
		
		// Power-up drops only at normal time scale; otherwise none is dropped with zero chance.
		if (Time.timeScale == 1) { // don't use abit for object placer
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, _injureType == InjureType.Pacman, _enemyData.ScoreValue, _enemyData.EnemyType, _enemyData.DropPowerUp, _enemyData.DropChance, _enemyData);
		}
		else {
			LevelManager.Instance.HandleEnemyKilled(gameObject.transform.position, _injureType == InjureType.Pacman, _enemyData.ScoreValue, _enemyData.EnemyType, Constants.PowerUpType.None, 0f, _enemyData);
		}
		
		isDead = false;
		_poo.Stop ();
		_poo.Clear();
		// Undoes the depth push from Die and nudges upward before the object goes back to the
		// pool.
		transform.position += (Vector3.up * 0.076f + Vector3.back);
		sprite.color = Color.black;
		sprite.spriteId = sprite.GetSpriteIdByName(AnimationHash.ShadowZ2);
		
		_enemyData.ResetEnemy();
		
		_movement.enabled = false;
		_attack.enabled = false;

		// Health is restored before pooling so the next spawn starts with 50.
		GetComponent<Life>().SetLife(50);
		_poo.startColor = _pooStartColor;
		
		GetComponent<PoolObject>().ReturnToPool();
  	}

}
