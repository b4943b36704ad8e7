using UnityEngine;

/// <summary>
/// The little hop a power-up makes where the enemy fell: it rises hopHeight and lands back on its
/// spawn point after hopTime seconds.
/// </summary>
public class PowerUpDropMovement : MonoBehaviour
{
	public float hopHeight = 0.5f;
	public float hopTime = 0.4f;

	private Vector3 landing;
	private float elapsed;
	private bool dropping;

	public void StartDrop()
	{
		landing = transform.position;
		elapsed = 0f;
		dropping = true;
	}

	void Update()
	{
		if (!dropping)
			return;
		elapsed += Time.deltaTime;
		float t = Mathf.Min(elapsed / hopTime, 1f);
		// A parabola through 0 at both ends with its top, hopHeight, half way.
		transform.position = landing + Vector3.up * (4f * hopHeight * t * (1f - t));
		if (t >= 1f)
			dropping = false;
	}
}
