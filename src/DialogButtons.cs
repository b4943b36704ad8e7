/// <summary>
/// Which button slots a MenuItem shows. YesNo is the two-button dialog under another name.
/// </summary>
public enum DialogButtons
{
	Right,
	Left,
	Both,
	YesNo = Both
}
