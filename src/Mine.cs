/*
 * Runs a pooled proximity mine that blinks, arms when an enemy comes near, and explodes after a
 * delay. Each frame Update fades the light's alpha in and out, slowly while unarmed and faster
 * once armed. While unarmed it scans the level's enemy list against alertRadius. Once armed, it
 * calls Explode after burstDelay seconds. Explode damages the enemies in range, hides the mine and
 * starts its particles and effect sound. A coroutine then returns the mine to the pool once the
 * particles are gone, and OnEnable clears the timers and flags for the next use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

public partial class Mine : MonoBehaviour
{
	tk2dSprite renderLight;
	
	ParticleSystem renderPartSystem;
	ParticleSystem explosionPartSystem;
	
	float radiusFactor;
	/// <summary>
	/// Set by the first enemy found within alertRadius. Only OnEnable clears it, so a mine never
	/// disarms during one activation.
	/// </summary>
	bool isArmed;
	
	List<GameObject> enemies;
	
	float elapsed;
	float explosionElapsed;
	
	float startScale;
	
	/// <summary>
	/// idlePeriod is the blink period while unarmed. burstDelay is the time in seconds from arming
	/// to Explode and also sets the armed blink period.
	/// </summary>
	public float idlePeriod, burstDelay;
	
	/// <summary>
	/// Example: burstDelay 1 and alertSpeedFactor 4 give an armed blink period of 0.25 seconds.
	/// </summary>
	public int alertSpeedFactor;
	
	public float alertRadius;
	public float damageRadius;
	public float extraRadius;
	
	Vector2 pos = Vector2.zero;
	
	bool hasExploded;
	
	/// <summary>
	/// Instance IDs of the enemies inside the damage radius, rebuilt on each Explode.
	/// </summary>
	List<int> IDs = new List<int>();
	
	Color lightColor = Color.white;

	public int damageAmount;
	// Use this for initialization
	void Start ()
	{
		renderLight = transform.FindChild("ExplosionRenderLight").GetComponent<tk2dSprite>();
		renderPartSystem = transform.FindChild("RenderPartSystem").GetComponent<ParticleSystem>();
		explosionPartSystem = renderPartSystem.transform.FindChild("ExplosionPartSystem").GetComponent<ParticleSystem>();
		
		enemies = LevelManager.Instance.ProgressTracker.Enemies;
		startScale = renderPartSystem.startSize;
	}
	
	/// <summary>
	/// Resets the state for reuse from the pool. On the first enable Start has not yet run, so
	/// renderLight may still be null here.
	/// </summary>
	void OnEnable()
	{
		elapsed = 0;
		explosionElapsed = 0;
		
		isArmed = false;
		
		hasExploded = false;
		
		gameObject.SetActive(true);
		
		renderer.enabled = true;
		if(renderLight != null)
			renderLight.renderer.enabled = true;
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		elapsed += Time.deltaTime;
		
		lightColor = Color.white;
		float blinkPeriod;
		if(isArmed)
			blinkPeriod = burstDelay / alertSpeedFactor;
		else 
			blinkPeriod = idlePeriod;
		// Example: blinkPeriod 0.5 and elapsed 0.75 give PingPong(1.5, 1), so alpha is 0.5.
		lightColor.a = Mathf.PingPong(elapsed / blinkPeriod, 1);
		renderLight.color = lightColor;
		
		if(!isArmed)
		{
			// The !isArmed condition ends the scan at the first enemy found in range.
			for (int i = 0; i < enemies.Count && !isArmed; i++) 
			{
				pos = enemies[i].transform.position;
				if(enemies[i].GetComponent<EnemyInfo>().type == Constants.WeaponTypes.DOG)
				{
					AlterDogPosition();
				}
				
				if(Vector2.Distance(pos, transform.position) < alertRadius)
				{
					isArmed = true;
				}
			}
		}
		else
		{
			explosionElapsed += Time.deltaTime;
			// hasExploded keeps Explode from running more than once per activation.
			if(explosionElapsed > burstDelay && !hasExploded)
			{
				Explode();
			}
		}
	}
	
	void Explode()
	{
		hasExploded = true;
		
		// Clears the IDs left over from an earlier activation of this pooled mine.
		IDs.Clear();
		
		for (int i = 0; i < enemies.Count; i++) 
		{
			pos.x = enemies[i].transform.position.x;
			pos.y = enemies[i].transform.position.y;
			
			if(enemies[i].GetComponent<EnemyInfo>().type == Constants.WeaponTypes.DOG)
			{
				AlterDogPosition();
			}
			
			if(Vector2.Distance(pos, transform.position) <= damageRadius * radiusFactor)
			{
				IDs.Add(enemies[i].GetInstanceID());
			}
		}
		
		bool found = false;
		int index = 0;
		// Looks up each collected ID in the enemy list again and damages the enemy it matches.
		for (int i = 0; i < IDs.Count; i++) 
		{
			for (int j = 0; j < enemies.Count && !found; j++) 
			{
				found = enemies[j].GetInstanceID() == IDs[i];
				index = j;
			}
			
			if(found)
			{
				enemies[index].GetComponent<Life>().TakeDamage(damageAmount, InjureType.Explosion);
				found = false;
				index = 0;
			}
		}
		
		
		
		renderer.enabled = false;
		renderLight.renderer.enabled = false;
		
		// Restores the particle size read in Start, then restarts the system from the beginning.
		renderPartSystem.startSize = startScale;
		renderPartSystem.Stop();
		renderPartSystem.Play();
		
		transform.renderer.enabled = false;
		renderLight.transform.renderer.enabled = false;
		
		GetComponent<FXPlayer>().Play();
		
		StartCoroutine(PlayParticles());
	}
	
	/// <summary>
	/// Returns the mine to the pool only once no explosion particles remain; the first frame is
	/// waited, since the particles Play started are emitted only then.
	/// </summary>
	IEnumerator PlayParticles()
	{
		yield return null;
		while(explosionPartSystem.particleCount > 0)
			yield return null;
		
		GetComponent<PoolObject>().ReturnToPool();
	}
	
	/// <summary>
	/// Moves pos 0.2 units toward the mine, so dogs count as slightly closer. Example: mine at
	/// (0,0) and dog at (1,0) give dir (-1,0), scaled to (-0.2,0), so pos becomes (0.8,0).
	/// </summary>
	void AlterDogPosition()
	{
		Vector2 dir = (Vector2)transform.position - pos;
		dir.Normalize();
		dir *= 0.2f;
		pos += dir;
	}

}
