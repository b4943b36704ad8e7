/// <summary>
/// Child names inside the weapon selector panel.
/// </summary>
public static class ViewIndexesTags
{
	public const string LockedPrimaryItem = "LockedPrimaryItem";
	public const string Sprite = "Sprite";
	public const string Holder = "Holder";
	public const string Mesh = "Mesh";
}
