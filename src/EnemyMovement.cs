using UnityEngine;

/// <summary>
/// Base of the enemy movements. Each frame a subclass takes the velocity toward its target
/// (GetOffsetToDestiny), plans the frame's step with Move, applies it with ApplyVelocity and keeps
/// clear of other enemies with AvoidProximityNodes.
/// </summary>
public abstract class EnemyMovement : MonoBehaviour
{
	public float speed = 1.5f;
	public float Radius = 0.5f;
	public string spawnAnim;
	protected tk2dAnimatedSprite animatedSprite;
	protected Vector2 playerPosition;
	protected Vector2 centerPosition;
	protected float distance;
	protected Vector2 direction;
	protected Vector2 movement;
	protected Vector2 lastDirection;
	protected float initialPosition;
	protected float tBase;
	protected float rotationVelocity;
	protected Vector2 _destinyPosition;
	protected Vector2 localPosition2D;
	protected int _sfxId;

	private Vector2 pendingStep;
	private Vector2 position2D;

	protected virtual void Start()
	{
		if (animatedSprite == null)
			animatedSprite = GetComponent<tk2dAnimatedSprite>();
	}

	public Vector2 GetPosition()
	{
		position2D.x = transform.position.x;
		position2D.y = transform.position.y;
		return position2D;
	}

	/// <summary>
	/// Puts the enemy at a point of the plane, keeping its depth.
	/// </summary>
	public void MoveToPosition(Vector2 target)
	{
		transform.position = new Vector3(target.x, target.y, transform.position.z);
	}

	/// <summary>
	/// Velocity toward the destiny at speed; zero on the destiny itself.
	/// </summary>
	protected virtual Vector2 GetOffsetToDestiny(Vector2 _destiny)
	{
		Vector2 offset = _destiny - GetPosition();
		offset.Normalize();
		return offset * speed;
	}

	/// <summary>
	/// Plans this frame's step, cut to what maxSpeed allows in one frame.
	/// </summary>
	protected void Move(Vector2 step, float maxSpeed)
	{
		float limit = maxSpeed * Time.deltaTime;
		pendingStep = step.magnitude > limit ? step.normalized * limit : step;
	}

	protected void ApplyVelocity()
	{
		MoveToPosition(GetPosition() + pendingStep);
		pendingStep = Vector2.zero;
	}

	/// <summary>
	/// Steps out of any other enemy closer than the two radii together, half the overlap a frame.
	/// </summary>
	protected void AvoidProximityNodes()
	{
		Vector2 self = GetPosition();
		for (int i = 0; i < EnemyManager.enemies.Count; i++)
		{
			GameObject other = EnemyManager.enemies[i];
			// An enemy of a scene that is gone compares equal to null.
			if (other == gameObject || other == null)
				continue;
			Vector2 away = self - new Vector2(other.transform.position.x, other.transform.position.y);
			float gap = Radius + other.GetComponent<EnemyInfo>().Radius - away.magnitude;
			if (gap > 0f && away.magnitude > 0f)
			{
				away.Normalize();
				self += away * (gap * 0.5f);
			}
		}
		MoveToPosition(self);
	}
}
