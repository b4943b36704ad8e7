/// <summary>
/// Parts of effect names, joined into one name for FXPlayer.Play.
/// </summary>
public static class AudioTags
{
	public const string Body = "Body";
	public const string Clown = "Clown";
	public const string Martian = "Martian";
	public const string Death = "Death";
}
