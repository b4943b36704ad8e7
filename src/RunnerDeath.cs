/*
 * Runs a runner enemy's death and sends it back to the pool. Die disables movement and attack,
 * plays effects and a death clip, and registers OnEndDeath to run when the clip completes.
 * OnEndDeath spawns a pooled object at the same spot, damages nearby enemies and possibly the
 * player through ApplyDamage, and then starts a one-second alpha fade. When the fade ends,
 * FinishDeath reports the kill to LevelManager, resets sprite, explosion, info and life, and
 * returns the object to the pool. The isDead flag spans the sequence from Die to FinishDeath.
 */
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public class RunnerDeath : EnemyDeath
{
	protected tk2dAnimatedSprite sprite;

	private RunnerMovement movement;

	private RunnerAttack attack;

	private RunnerLife life;

	private EnemyInfo info;

	private List<GameObject> listEnemies;

	private int instanceID;

	private int attackDamage;

	private float distance;

	private ParticleSystem explosion;

	private List<int> listIDEnemiesRange = new List<int>();

	private Vector2 enemyPosition = Vector2.zero;

	private float maxExplosionDistance = Defaults.MaxExplosionDistance;

	private Vector2 selfPosition = Vector2.zero;

	private InjureType typeInjure = (InjureType)ValueTable.GetInt(6000);

	private Color explosionStartColor = new Color(ValueTable.GetFloat(6004), ValueTable.GetFloat(6008), ValueTable.GetFloat(6012), ValueTable.GetFloat(6016));

	private ButtonId side = (ButtonId)ValueTable.GetInt(6020);

	private void Start()
	{
		this.sprite = base.GetComponent<tk2dAnimatedSprite>();
		this.movement = base.GetComponent<RunnerMovement>();
		this.attack = base.GetComponent<RunnerAttack>();
		this.life = base.GetComponent<RunnerLife>();
		this.info = base.GetComponent<EnemyInfo>();
		this.listEnemies = LevelManager.Instance.ProgressTracker.Enemies;
		// ApplyDamage uses instanceID to skip this runner in the enemy list.
		this.instanceID = base.gameObject.GetInstanceID();
		this.attackDamage = base.gameObject.GetComponent<RunnerAttack>().Damage;
		this.explosion = base.transform.GetChild(ValueTable.GetInt(5864)).particleSystem;
	}

	public override void Die(InjureType injureType)
	{
		// Repeated calls are ignored until FinishDeath clears the flag on the pooled object.
		if (this.isDead)
		{
			return;
		}
		this.typeInjure = injureType;
		this.isDead = true;
		// The side is chosen by which side of the level centre the runner is on, and that same
		// side picks the FX clip suffix and the dialogue.
		this.side = ((base.transform.position.x < LevelManager.Instance.LevelCenter.x) ? (ButtonId)ValueTable.GetInt(5872) : (ButtonId)ValueTable.GetInt(5876));
		base.GetComponent<FXPlayer>().Play(StringTable.GetString(6751) + (((int)this.side == ValueTable.GetInt(5880)) ? StringTable.GetString(6198) : StringTable.GetString(6207)));
		this.life.ShowDialogue(this.side);
		this.movement.enabled = false;
		this.attack.enabled = false;
		LevelManager.Instance.ProgressTracker.RemoveEnemy(base.gameObject.GetInstanceID());
		this.sprite.Play(StringTable.GetString(6780));
		// One unit toward +z while dying; FinishDeath moves it back one unit.
		base.transform.position += Vector3.forward;
		Color color = this.sprite.color;
		color.a = 1f;
		this.sprite.color = color;
		this.sprite.Resume();
		this.sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.OnEndDeath);
		// This multiplies startColor in place, so FinishDeath restores explosionStartColor before
		// the object is reused.
		this.explosion.startColor *= this.sprite.color;
		this.explosion.Play();
	}

	private void OnEndDeath(tk2dAnimatedSprite sprite, int clipId)
	{
		GameObject gameObject = PoolManager.Spawn(StringTable.GetString(6803));
		// Vector3.forward times 0 adds nothing, so the spawned object sits exactly at this
		// runner's position.
		gameObject.transform.position = base.transform.position + Vector3.forward * 0f;
		gameObject.transform.rotation = base.transform.rotation;
		gameObject.GetComponent<tk2dSprite>().color = this.sprite.color;
		this.ApplyDamage();
		base.StartCoroutine(this.UpdateFade(1f));
	}

	private IEnumerator UpdateFade(float seconds)
	{
		float timer = 0f;
		Color color = this.sprite.color;
		while (timer < seconds)
		{
			// Clamping timer to seconds makes the last frame reach alpha 0 exactly and end the
			// loop. For example, with seconds 1 and deltaTime 0.3, alpha goes 0.7, 0.4, 0.1, then
			// 0.
			timer = Mathf.Min(timer + Time.deltaTime, seconds);
			float a;
			if (seconds == 0f)
			{
				a = 0f;
			}
			else
			{
				a = 1f - timer / seconds;
			}
			color.a = a;
			this.sprite.color = color;
			yield return null;
		}
		this.FinishDeath();
		yield break;
	}

	public override void FinishDeath()
	{
		// FinishDeath returns early if Start has not yet cached the sprite.
		if (this.sprite == null)
		{
			return;
		}
		LevelManager.Instance.ProgressTracker.RemoveEnemy(base.gameObject.GetInstanceID());
		// At normal time scale the enemy's own drop settings are passed; at any other scale a
		// BOMBXTIME drop with chance 5 is passed instead.
		if (Time.timeScale == 1f)
		{
			LevelManager.Instance.HandleEnemyKilled((Vector2)base.gameObject.transform.position, this.typeInjure == InjureType.BOMB, this.info.ScoreValue, this.info.EnemyType, this.info.DropPowerUp, this.info.DropChance, this.info);
		}
		else
		{
			LevelManager.Instance.HandleEnemyKilled((Vector2)base.gameObject.transform.position, this.typeInjure == InjureType.BOMB, this.info.ScoreValue, this.info.EnemyType, Constants.PowerUpType.BOMBXTIME, 5f, this.info);
		}
		// Clearing isDead lets the pooled object be killed again after it respawns.
		this.isDead = false;
		this.explosion.Stop();
		this.explosion.Clear();
		// This moves the object 4 units down and 1 unit toward -z, which undoes the +z step taken
		// in Die.
		transform.position += Vector3.up * -4f + Vector3.back;
		this.sprite.color = Color.black;
		this.sprite.spriteId = this.sprite.GetSpriteIdByName(StringTable.GetString(6834));
		this.info.ResetEnemy();
		this.movement.enabled = false;
		this.attack.enabled = false;
		base.GetComponent<Life>().AddLife(5000);
		this.explosion.startColor = this.explosionStartColor;
		base.GetComponent<PoolObject>().ReturnToPool();
	}

	private void ApplyDamage()
	{
		// Distances are measured in x and y only, ignoring z. In-range IDs are collected first and
		// then looked up again in the list.
		this.listIDEnemiesRange.Clear();
		for (int i = 0; i < this.listEnemies.Count; i++)
		{
			if (this.instanceID != this.listEnemies[i].GetInstanceID())
			{
				this.enemyPosition.x = this.listEnemies[i].transform.position.x;
				this.enemyPosition.y = this.listEnemies[i].transform.position.y;
				this.distance = Vector2.Distance(this.GetSelfPosition(), this.enemyPosition);
				if (this.distance <= this.maxExplosionDistance)
				{
					this.listIDEnemiesRange.Add(this.listEnemies[i].GetInstanceID());
				}
			}
		}
		bool found = false;
		int index = 0;
		for (int j = 0; j < this.listIDEnemiesRange.Count; j++)
		{
			// The found flag stops the inner search at the first match, so index keeps that
			// match's position.
			for (int k = 0; k < this.listEnemies.Count && !found; k++)
			{
				found = (this.listEnemies[k].GetInstanceID() == this.listIDEnemiesRange[j]);
				index = k;
			}
			if (found)
			{
				this.listEnemies[index].GetComponent<Life>().TakeDamage(this.attackDamage, (InjureType)ValueTable.GetInt(5980));
				found = false;
				index = 0;
			}
		}
		// The player is taken to stand at LevelCenter and takes the same attackDamage if within
		// maxExplosionDistance.
		this.distance = Vector2.Distance(this.GetSelfPosition(), LevelManager.Instance.LevelCenter);
		if (this.distance <= this.maxExplosionDistance)
		{
			LevelManager.Instance.PlayerHealth.TakeDamage(this.attackDamage, (InjureType)ValueTable.GetInt(5996));
		}
	}

	private Vector2 GetSelfPosition()
	{
		// The selfPosition field is reused rather than a new Vector2, and the caller gets a copy
		// because Vector2 is a struct.
		this.selfPosition.x = base.transform.position.x;
		this.selfPosition.y = base.transform.position.y;
		return this.selfPosition;
	}
}
