using UnityEngine;
using Gameplay;

/// <summary>
/// Places and tints the blood child's particles toward the hit point for bullet weapons.
/// </summary>
public class ImpactBlood : MonoBehaviour {

	//Variables
	//Animated sprite of the enemy
	protected tk2dAnimatedSprite sprite;
	//Particle system of the enemy's impact blood
	private ParticleSystem bloodParticles;
	//Blood child transform
	private Transform bloodChild;
	//Angle rotation
	private float angle;
	//Colors
	private Color color = new Color(ValueTable.GetFloat(5292), ValueTable.GetFloat(5296), ValueTable.GetFloat(5300), ValueTable.GetFloat(5304));
	//Vector2 for calculate side of impact transform 2D
	private Vector2 impactTransform = Vector2.zero;
	//Travel direction
	private Vector2 travelDirection = Vector2.zero;
	//Vector2 own position
	private Vector2 ownPosition = Vector2.zero;
	//Vector3 blood position
	private Vector3 bloodPosition = Vector3.zero;
	//Last blood position distance
	private float lastBloodPosition = ValueTable.GetFloat(5308);
	//Scalar
	private float escalar = ValueTable.GetFloat(5312);

	//Functions
	private void Start () {
		//Get the animator
		sprite = GetComponent<tk2dAnimatedSprite> ();
		//Get the blood child
		bloodChild = transform.FindChild (StringTable.GetString(6302));
		//Get the particle system
		bloodParticles = bloodChild.GetChild (ValueTable.GetInt(5276)).particleSystem;
	}//fin function

	//Attached to the enemy
	public void PlayImpact(Transform impactTransform,
		Constants.WeaponTypes wType) {
		//Set options depends on the weapon type
		switch (wType) {
		//In case of impact weapons
		case Constants.WeaponTypes.Pistol:
		// All bullet weapons share this branch. Other types play no blood.
		case Constants.WeaponTypes.ShotGun:
		case Constants.WeaponTypes.MachineGun:
		case Constants.WeaponTypes.Turret:
			//Set impact transform
			this.impactTransform.x = impactTransform.position.x;
			// Direction is taken in 2D, then scaled by escalar if the hit lies past a table x in
			// local space, else by lastBloodPosition. A hit 3 units right with escalar 0.5 puts
			// blood at 0.5 right. A hit at the enemy's center stays zero.
			this.impactTransform.y = impactTransform.position.y;
			//Calculate vector between these points
			travelDirection = this.impactTransform - GetPosition();
			//Normalize the resulting vector
			travelDirection.Normalize();
			//Multiply the vector by the speed
			travelDirection *= transform.InverseTransformPoint(
				impactTransform.position).x > ValueTable.GetFloat(5280) ? 
					escalar : lastBloodPosition;
			//Set positions, with these previously calculated
			//positions
			SetBloodPosition(impactTransform, GetPosition () 
				+ travelDirection);
			//Calculate the angle, and turn the blood child object
			//according to the rotation of the enemy explosion
			angle = Mathf.Atan2 (bloodChild.position.x - transform.position.x, 
				bloodChild.position.y - transform.position.y) * ValueTable.GetFloat(5284);
			//Set angle
			bloodChild.rotation = 
				Quaternion.AngleAxis (angle, 
					Vector3.back);

			//Particle system setting its transform
			bloodParticles.startColor = color;
			//Set the start color of the start color * every 
			//sprite the color
			bloodParticles.startColor *= 
				sprite.color;
			//Whenever it is required
			//Play it
			bloodParticles.Play ();
			// Start colour is reset to the table colour before multiplying by the sprite colour,
			// so tints don't accumulate across hits.
			break;
		//Default case
		default:
			//Set the loop of particle system
			bloodParticles.loop = ValueTable.GetInt(5288) != 0;
			// Only the loop flag changes here, and nothing is played.
			break;
		}//fin switch
	}//fin function

	//Get the own position
	private Vector2 GetPosition() {
		//Set position
		ownPosition.x = transform.position.x;
		// A reused field avoids allocation. Vector2 is a struct, so callers get a copy.
		ownPosition.y = transform.position.y;
		//Return the position
		return ownPosition;
	}//fin function

	//Set blood positions
	private void SetBloodPosition(Transform impactTransform, Vector2 auxPos) {
		//Build a vector3
		bloodPosition.x = auxPos.x;
		bloodPosition.y = auxPos.y;
		// Depth comes from the hit, not the enemy.
		bloodPosition.z = impactTransform.position.z;

		//Set blood position
		bloodChild.transform.position = bloodPosition;
	}//fin function
}
