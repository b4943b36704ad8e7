using Gameplay;
using UnityEngine;

public static class IOHelper
{
	/// <summary>
	/// The touch position in world space, where buttons do their hit tests.
	/// </summary>
	public static Vector2 ConvertInputPosition(Touch touch)
	{
		return GameSettings.Instance.GetTouchWorldPosition(touch);
	}
}
