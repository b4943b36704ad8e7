using UnityEngine;
using Gameplay;

/// <summary>
/// Approaches the level center, burns once the player burns, or holds at amplitude distance and
/// hands over to FatAttack.
/// </summary>
public class FatMovement : EnemyMovement {
	//Variables
	private PlayerLife player;
	//Facing angle
	private float angle;
	//Amplitude
	private float amplitude = Defaults.AmplitudeCoefficient;

	//Functions
	protected override void Start() {
		//Call the parent
		base.Start();
		//Get the player
		player = LevelManager.Instance.PlayerHealth;

		//Set initial position
		if (Localizer.RandomUtil.Range(ValueTable.GetInt(5244), ValueTable.GetInt(5248)) == 0) {
			// Only a draw of zero picks this start position. Any other draw picks the second.
			initialPosition = ValueTable.GetFloat(5252);
		} else {
			initialPosition = ValueTable.GetFloat(5256);
		}//fin if
	}//fin function

	/// <summary>
	/// OnEnable runs before Start, so the animatedSprite is fetched here. The movement clip restarts only
	/// if another clip is current, so re-enabling resumes rather than rewinds.
	/// </summary>
	private void OnEnable() {
		//Check animator
		if (animatedSprite == null) {
			//Get the animator
			animatedSprite = GetComponent<tk2dAnimatedSprite> ();
		}//fin if
		//Whether or not it's playing right animation
		if(animatedSprite.CurrentClip == null ||
			!animatedSprite.CurrentClip.name.Equals(
			StringTable.GetString(6388))) {
			//Play the fat movement
			animatedSprite.Play(StringTable.GetString(6388));
		}//fin if
		//Resume
		animatedSprite.Resume();
	}//fin function

	/// <summary>
	/// Relies on OnEnable having set animatedSprite.
	/// </summary>
	private void OnDisable() {
		//Pause
		animatedSprite.Pause ();
	}//fin function

	private void Update() {
		//Get the level center position
		playerPosition = LevelManager.Instance.LevelCenter;
		//Get centerPosition (playerPosition in this case)
		centerPosition = playerPosition;

		//Calculate distance from fat to center
		distance = Vector2.Distance(playerPosition,
			GetPosition());

		//Whether or not it is time to strip off
		if (distance > amplitude) {
			//Rotate to player position
			RotateToPlayerPosition();
			//Let's go
			angle = Mathf.Atan2(centerPosition.x - transform.position.x, centerPosition.y - transform.position.y) *
				ValueTable.GetFloat(5260);
			// Atan2 gives radians, scaled by a table factor before use as degrees around
			// Vector3.back.
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
		}  else if(player.IsBurning) {
			// Assumes OnEnable left a current clip. The name check keeps the burn clip from
			// restarting every frame.
			if(!animatedSprite.CurrentClip.name.
				Equals(StringTable.GetString(6403))) {
				//Reset position
				Vector3 auxPosition = transform.position;
				auxPosition.z = ValueTable.GetFloat(5264);
				transform.position = auxPosition;
				//Death power 
				animatedSprite.Stop();
				animatedSprite.Play(StringTable.GetString(6403));
				animatedSprite.Resume();
			}//fin if
		}//fin if
		//Else stay close and attack
		else {
			// Vector2 for the offset from the center
			Vector2 offset = GetPosition() - playerPosition;
			// Scale the offset
			offset.Normalize();
			// Offset (3,4) normalizes to (0.6,0.8). With amplitude 2 that is (1.2,1.6), keeping
			// the same bearing at amplitude distance. A zero offset stays zero, so the enemy moves
			// onto the center.
			offset *= amplitude;
			//Move to the position at that distance from the center
			MoveToPosition(playerPosition
				+ offset);

			//Set enemyMovement state
			enabled = ValueTable.GetInt(5268) != 0;
			//Set enemyAttack state
			GetComponent<FatAttack>().enabled = ValueTable.GetInt(5272) != 0;
		}//fin if
	}//fin function

	//Rotate to player position
	private void RotateToPlayerPosition() {
		//Calculate direction
		direction = GetOffsetToDestiny(centerPosition);
		//Calculate movement (speed delta time)
		movement = direction * Time.deltaTime;
		//Move
		Move(movement, speed);
		// Move receives the unnormalized, delta-scaled vector. Only lastDirection is stored
		// normalized.
		ApplyVelocity();
		//Normalize the movement
		movement.Normalize();
		lastDirection = movement;
	}//fin function
}
