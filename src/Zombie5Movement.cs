/*
 * Each frame, moves this enemy toward LevelManager.Instance.LevelCenter and turns it to face that
 * point. Once the enemy is within attackDistance, it is placed exactly attackDistance away on its
 * current bearing; this script then disables itself and enables the object's Zombie5Attack.
 */
using UnityEngine;
using Gameplay;

/// <summary>
/// Walks to the level centre, stops attackDistance from it and hands over to Zombie5Attack.
/// </summary>
public class Zombie5Movement : EnemyMovement
{
	public float attackDistance = 1f;

	protected override void Start()
	{
		base.Start();
	}

	void OnEnable()
	{
		if (animatedSprite == null)
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
		if (animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals(spawnAnim))
			animatedSprite.Play(spawnAnim);
		animatedSprite.Resume();
	}

	void OnDisable()
	{
		animatedSprite.Pause();
	}

	void Update()
	{
		playerPosition = LevelManager.Instance.LevelCenter;
		distance = Vector2.Distance(playerPosition, GetPosition());
		if (distance > attackDistance)
		{
			direction = GetOffsetToDestiny(playerPosition);
			movement = direction * Time.deltaTime;
			Move(movement, speed);
			ApplyVelocity();
			AvoidProximityNodes();
			// Atan2(dx, dy) measures the angle from +y, and turning about Vector3.back makes
			// positive angles clockwise. A target straight to the right gives 90, which points the
			// local up axis at it.
			float angle = Mathf.Atan2(playerPosition.x - transform.position.x, playerPosition.y - transform.position.y) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
		}
		else
		{
			Vector2 away = GetPosition() - playerPosition;
			away.Normalize();
			MoveToPosition(playerPosition + away * attackDistance);
			enabled = false;
			GetComponent<Zombie5Attack>().enabled = true;
		}
	}
}
