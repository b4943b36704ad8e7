/*
 * Moves a zombie toward the level center each frame and hands it off to its attack component once
 * it is close enough. Update recomputes the attack range from the current rotation, then either
 * traces toward the center and turns to face it, or snaps to the range boundary and switches from
 * this component to Zombie3Attack.
 */
using System;
using UnityEngine;
using Gameplay;

public class Zombie3Movement : EnemyMovement
{
	float zRotation;
	float lookRotation;
	float attackDistance = Defaults.gridSize;
	float detectDistance = Defaults.gridSize;
	Vector2 traceTarget = Vector2.zero;

	protected override void Start(){
		base.Start ();
	}

	void OnEnable(){
		if(animatedSprite == null)
			animatedSprite = GetComponent<tk2dAnimatedSprite>();

		if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("zombie-running"))
			animatedSprite.Play("zombie-running");
		animatedSprite.Resume();
		// Each time the component is enabled, it picks a fresh random speed between the slow and
		// fast movement constants.
		speed = Localizer.RandomUtil.Range(Constants.slowMovementSpeed, Constants.fastMovementSpeed);
	}
	
	void OnDisable(){
		animatedSprite.Pause();
	}
	
	void HandleTransform()
	{
		traceTarget.x = transform.position.x;
		traceTarget.y = transform.position.y;
		// The range is reset from detectDistance every frame so that the rotation penalty below
		// never accumulates.
		attackDistance = detectDistance;
		zRotation = transform.rotation.eulerAngles.z;
		// Zombies turned by 135 to 180 degrees get one grid cell less range, so they must come
		// closer before they attack.
		if((zRotation >= 135 && zRotation <= 180)
		   || (zRotation <= -135 && zRotation >= -180)){
			attackDistance -= Constants.gridSize;
		}
	}
	
    void Update()
    {
        playerPosition = LevelManager.Instance.LevelCenter;
        centerPosition = playerPosition;

        HandleTransform();
        distance = Vector2.Distance(playerPosition, GetPosition());

        if (distance > attackDistance) // A_LOS
        {
            TraceToPlayer();
            AvoidProximityNodes();
            
			// if zombies was far away from view of player, it will have strange rotation
			// so it need to retain rotation
			lookRotation = Mathf.Atan2(centerPosition.x - transform.position.x, centerPosition.y - transform.position.y) * Mathf.Rad2Deg;
						
            transform.rotation = Quaternion.AngleAxis(lookRotation, Vector3.back);
        }
        else // A_FOV
        {
            // This places the zombie exactly attackDistance from the center along its current
            // bearing. For example, with an offset of (3,4) and a range of d, it lands at center +
            // (0.6d, 0.8d).
            Vector2 directionAway = GetPosition() - playerPosition;
            directionAway.Normalize();
            directionAway *= attackDistance;
            MoveToPosition(playerPosition + directionAway);

            // This component switches itself off and enables the attack component, so only one of
            // the two runs Update at a time.
            this.enabled = false;
            this.GetComponent<Zombie3Attack>().enabled = true;
        }
    }

    private void TraceToPlayer()
    {
        direction = GetOffsetToDestiny(centerPosition);
        movement = direction * Time.deltaTime;
        Move(movement, speed);
        ApplyVelocity();
        movement.Normalize();
        lastDirection = movement;
    }
}
