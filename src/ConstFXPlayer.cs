/// <summary>
/// Kill counts of one explosion that reach the multi-kill objective tiers.
/// </summary>
public static class ConstFXPlayer
{
	public const uint FX2 = 2;
	public const uint FX3 = 3;
	public const uint FX4 = 4;
	public const uint FX5 = 5;
	public const uint FXMAX = 6;
}
