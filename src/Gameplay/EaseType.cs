namespace Gameplay
{
	/// <summary>
	/// Tween curves, in the order of the curve tables in Tweener.
	/// </summary>
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseOutClamped,
		EaseOutShifted,
		Step,
		PingPong,
		EaseOutScaled
	}
}
