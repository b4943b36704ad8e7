/// <summary>
/// Animation clip and sprite names used by the enemies.
/// </summary>
public static class AnimationHash
{
	public const string Attack = "Attack";
	public const string DisappearDown = "DisappearDown";
	public const string ShadowZ2 = "ShadowZ2";
}
