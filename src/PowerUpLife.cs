using UnityEngine;

/// <summary>
/// How long a dropped power-up stays: it blinks over its last blinkTime seconds and goes back to
/// the pool after lifeTime, or once its Button has been tapped and has run its action. The
/// tutorial turns this off so its drop waits for the player.
/// </summary>
public class PowerUpLife : MonoBehaviour
{
	public float lifeTime = 6f;
	public float blinkTime = 2f;

	private Button button;
	private float elapsed;
	private bool tapped;

	void Awake()
	{
		button = GetComponent<Button>();
	}

	void OnEnable()
	{
		elapsed = 0f;
		tapped = false;
		if (renderer != null)
			renderer.enabled = true;
	}

	void Update()
	{
		// The Button is active from the tap until it sends its action, so the first frame it is
		// idle again the pick-up is spent.
		if (button.IsActive)
		{
			tapped = true;
			return;
		}
		elapsed += Time.deltaTime;
		if (tapped || elapsed >= lifeTime)
		{
			GetComponent<PoolObject>().ReturnToPool();
			return;
		}
		if (renderer != null && lifeTime - elapsed < blinkTime)
			renderer.enabled = Mathf.PingPong(elapsed * 4f, 1f) > 0.5f;
	}
}
