using UnityEngine;
using Gameplay;

/// <summary>
/// Reads this frame's touches for one player. Each player guards one half of the screen, the half
/// it stands on, and shoots at touches there; lifting the finger re-arms a weapon without
/// autoReload. SetPlayersActive turns this off while the player is hidden.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	private PlayerShoots shoots;
	private Side side;

	void Start()
	{
		shoots = GetComponent<PlayerShoots>();
		side = transform.position.x <= LevelManager.Instance.LevelCenter.x ? Side.Left : Side.Right;
	}

	void Update()
	{
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			Vector2 target = GameSettings.Instance.ScreenToWorld(touches[i].position);
			// The centre line belongs to the left player, as in GameSettings.IsTouchOnSide.
			if ((target.x <= LevelManager.Instance.LevelCenter.x) != (side == Side.Left))
				continue;
			if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled)
				shoots.ResetCooldown();
			else
				shoots.ShootAt(target, side);
		}
	}
}
