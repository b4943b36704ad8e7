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
		if (spAnim == null) {
			spAnim = GetComponent<tk2dAnimatedSprite>();
		}
		if (spAnim.CurrentClip == null || !spAnim.CurrentClip.name.Equals(StringTable.Get(6968)) ) 
			spAnim.Play(StringTable.Get(6968));
		spAnim.Resume();
		// Speed is rerolled on each enable, so a pooled zombie can get a different speed every
		// spawn.
		if (Localizer.RandomUtil.Range(ValueTable.GetInt(6164), ValueTable.GetInt(6168)) == 0) {
			speed = Localizer.RandomUtil.Range(ValueTable.GetFloat(6172), ValueTable.GetFloat(6176));
		} else {
			speed = Localizer.RandomUtil.Range(ValueTable.GetFloat(6180), ValueTable.GetFloat(6184));
		}
	}

	void OnDisable() {
		spAnim.Pause(); 
	}

	void UpdateHeadLength() {
		_position.x = transform.position.x;
		_position.y = transform.position.y;

		// Reset to the base length every frame so the 0.1 reduction never accumulates.
		_currentHeadLength = _headLength;
		_rotationZ = transform.rotation.eulerAngles.z;
		// Euler z is reported in 0 to 360, so the 330 to 390 test only ever matches 330 to 360;
		// either band shortens the stop distance by 0.1.
		if (_rotationZ >= 150 && _rotationZ <= 210 ||
		    _rotationZ >= 330 && _rotationZ <= 390) {
			//head faces down, move head up
			_currentHeadLength -= 0.1f;
		}
	}

	void Update() {
		center = LevelManager.Instance.LevelCenter;
		headDirection = center;
		
		UpdateHeadLength ();
		
		dist = Vector2.Distance (headDirection, getZombie ());
		
		// Stops at the head length rather than at the centre itself, so zombies ring the centre.
		if (dist > _currentHeadLength) {
			MoveTowardsHead();
			UpdateFacing();
			// Atan2(x, y) measures from the +Y axis, and rotating about Vector3.back turns
			// clockwise to match.
			_angle = Mathf.Atan2(headDirection.x - transform.position.x, headDirection.y - transform.position.y) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(_angle, Vector3.back);
			
		} else {
			// Snaps onto the circle of radius _currentHeadLength around the centre, e.g. at
			// distance 0.9 with length 1 it is pushed out to 1; if it sits exactly on the centre
			// the normalized vector is zero and it lands on the centre.
			Vector2 direction = getZombie() - headDirection;
			direction.Normalize();
			direction *= _currentHeadLength;
			setZombie (headDirection + direction);
			// Hands control to ZombieAttack; this component stays off until re-enabled elsewhere.
			enabled = false;
			GetComponent<ZombieAttack>().enabled = true;
			
		}
	}

	void MoveTowardsHead() {
		_diff = CalculateDiff(headDirection);
		movement = _diff * Time.deltaTime;
		Move(movement, heading);
		UpdatePosition();
		movement.Normalize();
		moveDirection = movement;
	}
}
