/*
 * Walks a zombie toward the level centre each frame until it comes within a head-length radius,
 * then places it on that radius, disables this component and enables ZombieAttack. OnEnable
 * restarts the walk clip and rolls the zombie's speed from one of two ranges.
 */
using UnityEngine;
using Gameplay;

public class ZombieMovement : EnemyMovement {
	private float _rotationZ; 
	private float _angle;
	private float _currentHeadLength = Defaults.ZombieHeadLength;
	private float _headLength = Defaults.ZombieHeadLength;
	private Vector2 _position = Vector2.zero;

	protected override void Start () {
		base.Start ();
	}

	void OnEnable() {
		if (animatedSprite == null) {
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		}
		if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(StringTable.Get(6968)) ) 
			animatedSprite.Play(StringTable.Get(6968));
		animatedSprite.Resume();
		// Only a roll of zero takes the first speed range; any other result takes the second.
		if (Localizer.RandomUtil.Range(ValueTable.GetInt(6164), ValueTable.GetInt(6168)) == 0) {
			speed = Localizer.RandomUtil.Range(ValueTable.GetFloat(6172), ValueTable.GetFloat(6176));
		} else {
			speed = Localizer.RandomUtil.Range(ValueTable.GetFloat(6180), ValueTable.GetFloat(6184));
		}
	}

	void OnDisable() {
		animatedSprite.Pause(); 
	}

	void UpdateHeadLength() {
		_position.x = transform.position.x;
		_position.y = transform.position.y;

		_currentHeadLength = _headLength;
		_rotationZ = transform.rotation.eulerAngles.z;
		// Facing near 180 or near 0/360 degrees shortens the stopping radius by 0.1.
		if (_rotationZ >= 150 && _rotationZ <= 210 ||
		    _rotationZ >= 330 && _rotationZ <= 390) {
			//head faces down, move head up
			_currentHeadLength -= 0.1f;
		}
	}

	void Update() {
		playerPosition = LevelManager.Instance.LevelCenter;
		centerPosition = playerPosition;
		
		UpdateHeadLength ();
		
		distance = Vector2.Distance (centerPosition, GetPosition ());
		
		if (distance > _currentHeadLength) {
			MoveTowardsHead();
			AvoidProximityNodes();
			// Atan2 takes x first, so the angle is measured from the up axis and rotating about
			// Vector3.back turns the sprite's up side toward the centre.
			_angle = Mathf.Atan2(centerPosition.x - transform.position.x, centerPosition.y - transform.position.y) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(_angle, Vector3.back);
			
		} else {
			// A zombie exactly at the centre normalizes to zero and stays there.
			Vector2 direction = GetPosition() - centerPosition;
			direction.Normalize();
			direction *= _currentHeadLength;
			MoveToPosition (centerPosition + direction);
			enabled = false;
			GetComponent<ZombieAttack>().enabled = true;
			
		}
	}

	void MoveTowardsHead() {
		direction = GetOffsetToDestiny(centerPosition);
		movement = direction * Time.deltaTime;
		Move(movement, speed);
		ApplyVelocity();
		movement.Normalize();
		lastDirection = movement;
	}
}
