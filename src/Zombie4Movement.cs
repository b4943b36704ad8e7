/*
 * Walks an enemy toward the level centre, which stands in as the player position, and hands it
 * over to its attack once it is close enough. Each frame Update recomputes a stop distance from
 * the current facing; while farther than that it steps along the path and turns to face the
 * centre. Once within range it snaps to exactly the stop distance along the current line, disables
 * itself and enables Zombie4Attack. OnEnable restarts the spawn clip and picks a fresh random
 * rotationVelocity.
 */
using UnityEngine;
using Gameplay;

public class Zombie4Movement : EnemyMovement {
	
	private float currentRotation;
	private float targetFacingRotation;
	private float savedStopDistance = Defaults.MIN_OFFSET_DISTANCE;
	private float currentStopDistance = Defaults.MIN_OFFSET_DISTANCE;
	private Vector2 transformPosition = Vector2.zero;
	
	protected override void Start() {
		base.Start();
	}
	
	private void OnEnable()
	{
		if(animatedSprite == null){
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}
		
		if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(spawnAnim)){
			animatedSprite.Play(spawnAnim);
		}
		
		animatedSprite.Resume();
		
		rotationVelocity = Localizer.RandomUtil.Range(Defaults.MIN_ROT_VEL, Defaults.MAX_ROT_VEL);
	}
	
	private void OnDisable()
	{
		animatedSprite.Pause();
	}
	
	private void AdaptStopDistanceToPlayer() {
		transformPosition.x = transform.position.x;
		transformPosition.y = transform.position.y;
		
		// Reset from the saved value every call, so the reduction below is applied once per frame
		// and never accumulates.
		currentStopDistance = savedStopDistance;
		
		currentRotation = transform.rotation.eulerAngles.z;
		// Facing within the offset angle of 0 or 180 degrees shortens the stop distance, letting
		// the zombie come closer along those headings.
		if( 	(currentRotation >= -Defaults.ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER_ANGLE 		 && currentRotation <= 0.0f + Defaults.ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER_ANGLE) ||
			(currentRotation >= 180.0f - Defaults.ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER_ANGLE && currentRotation <= 180.0f + Defaults.ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER_ANGLE) ) {
			currentStopDistance -= Defaults.ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER;
		}
	}
	
	void Update() {
		centerPosition = LevelManager.Instance.LevelCenter;
		
		playerPosition = centerPosition;
		AdaptStopDistanceToPlayer();
		distance = Vector2.Distance(playerPosition, GetPosition());
		
		if(distance > currentStopDistance){//player is too far
			FollowCurrentPath();
			
			AvoidProximityNodes();
			
			// Atan2 gets x first, so the angle is measured from the up axis; rotating about
			// Vector3.back points the sprite's up axis at the player, e.g. a player straight to
			// the right gives 90 degrees.
			targetFacingRotation = Mathf.Atan2 (playerPosition.x - transform.position.x, playerPosition.y - transform.position.y) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(targetFacingRotation, Vector3.back);
		}else{//player is close enough
			// Places the zombie exactly at the stop distance: player at (0,0), zombie at (3,4),
			// stop 4 gives a unit direction (0.6,0.8) and target (2.4,3.2).
			Vector2 dir = GetPosition() - playerPosition;
			dir.Normalize();
			dir *= currentStopDistance;
			
			MoveToPosition(playerPosition + dir);
			
			// Disabling this component stops Update from running again until something re-enables
			// it, so the attack component takes over alone.
			enabled = false;
			GetComponent<Zombie4Attack>().enabled = true;
		}
	}
	
	private void FollowCurrentPath() {
		direction = GetOffsetToDestiny(playerPosition);
		
		// Scaling by deltaTime keeps the step frame-rate independent before Move applies speed.
		movement = direction * Time.deltaTime;
		
		Move(movement, speed);
		ApplyVelocity();
		
		// Normalized after moving so lastDirection holds only the heading, not the per-frame
		// length.
		movement.Normalize();
		
		lastDirection = movement;
	}
	
}
