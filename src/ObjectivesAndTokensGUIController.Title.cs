using UnityEngine;
using Gameplay;

public partial class ObjectivesAndTokensGUIController
{
	/// <summary>
	/// Scales an objective's prize row to the given size, with the same easing arguments as the
	/// Tweener calls around it.
	/// </summary>
	private void AnimateTitle(Transform title, float scale, float duration, EaseType easeType, float power, bool useRealTime)
	{
		StartCoroutine(Tweener.ScaleTo(title.gameObject, Vector3.one * scale, duration, easeType, power, useRealTime));
	}
}
