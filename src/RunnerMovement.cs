/*
 * Steers a runner toward the level center each frame until it is within maxDistance, then snaps it
 * onto that radius and sets its own and RunnerAttack's enabled flags from table values. Start
 * picks one of two table speeds at random.
 */
using UnityEngine;
using Gameplay;

public class RunnerMovement : EnemyMovement {
	float angle;
	float maxDistance = Defaults.RunnerMaxDistance;
	protected override void Start ()
	{
		base.Start ();
		if(Localizer.RandomUtil.Range(ValueTable.GetInt(6028), ValueTable.GetInt(6032)) == 0){
            speed = ValueTable.GetFloat(6036);
        }else{
            speed = ValueTable.GetFloat(6040);
        }
	}
	
	void OnEnable(){
		if(animatedSprite == null){
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}
        if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(""))
        {
            animatedSprite.Play("");
        }
        animatedSprite.Resume ();
	}
	void OnDisable(){
		animatedSprite.Pause ();
	}
	void Update () {
		playerPosition = LevelManager.Instance.LevelCenter;
		centerPosition = playerPosition;
		distance = Vector2.Distance (playerPosition, GetPosition());
		if (distance > maxDistance) {
			adjustRotation();
			AvoidProximityNodes ();

			// Atan2(x, y) measures the heading from the y axis, and a table factor scales it
			// before the rotation about Vector3.back.
			angle = Mathf.Atan2 (centerPosition.x - transform.position.x, centerPosition.y - transform.position.y) * ValueTable.GetFloat(6044);
			transform.rotation = Quaternion.AngleAxis (angle, Vector3.back);
		} else {
			// For example, an offset of (3,4) with maxDistance 2 normalizes to (0.6,0.8), so the
			// runner lands at the center plus (1.2,1.6).
			Vector2 temp = GetPosition() - playerPosition;
			temp.Normalize();
			temp *= maxDistance;
			MoveToPosition(playerPosition + temp);
			enabled = ValueTable.GetInt(6048) != 0;
			GetComponent<RunnerAttack>().enabled = ValueTable.GetInt(6052) != 0;
		}
	}

	void adjustRotation(){
		direction = GetOffsetToDestiny (centerPosition);
		movement =  direction * Time.deltaTime;
		Move( movement, speed);
		ApplyVelocity ();

		// lastDirection keeps only the unit direction of this frame's step.
		movement.Normalize();
		lastDirection = movement;
	}
}
