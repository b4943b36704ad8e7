using UnityEngine;
using Gameplay;

/// <summary>
/// Damages the player once when near the level center. The hasHit flag blocks repeat damage until
/// Launch resets it.
/// </summary>
public class JumperBullet : Bullet {
	//Variables
	//Hit flag
	private bool hasHit;

	//Functions
	//Update method
	protected override void Update () {
		//Call the parent
		base.Update();
		//Check if we reach the center position
		if (Vector2.Distance ((Vector2)transform.position, 
			LevelManager.Instance.LevelCenter) <
			ValueTable.GetFloat(5316)) {
			//Check if already activated
			if (!hasHit) {
				//Call the player
				LevelManager.Instance.PlayerHealth
					.TakeDamage(damage, 
						(InjureType)ValueTable.GetInt(5320));
				//Time to say good bye
				hasHit = ValueTable.GetInt(5324) != 0;
			}//fin if
			//Bullet callback
			ReturnToPool();
		}//fin if
	}//fin function
	
	//Jumper bullet method
	public void Launch(Vector3 position, 
		float speed,
		Side side,
		string targetTag,
		int damage,
		Quaternion rotation) {
		//Set moving flag
		isMoving = ValueTable.GetInt(5328) != 0;
		//Set hit flag
		hasHit = ValueTable.GetInt(5332) != 0;
		//Set position, rotation, damage
		transform.position = position;
		// Resetting hasHit above lets a pooled bullet hurt again.
		transform.rotation = rotation;
		this.damage = damage;
		//Piercing flag
		piercing = ValueTable.GetInt(5336) != 0;
		//Feel the ride
		transform.Translate(Vector3.up * speed);
	}//fin function

	/// <summary>
	/// Trigger hits do nothing. Damage comes only from center distance.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
	}//fin function

}
