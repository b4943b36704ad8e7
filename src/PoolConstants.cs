using Gameplay;

/// <summary>
/// Pool names used by more than one file.
/// </summary>
public static class PoolConstants
{
	public static readonly string JumperBodyName = "JumperBody";
}
