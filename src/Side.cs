/// <summary>
/// Half of the screen; (int)side indexes per-side arrays, so Left is 0 and Right is 1.
/// </summary>
public enum Side
{
	Left = 0,
	Right = 1
}
