/// <summary>
/// One id type shared by the button state, the fat zombie's hit part, the jumper's colour and the
/// screen side; other values come from the value table.
/// </summary>
public enum ButtonId
{
	None,
	Head,
	Brain,
	Clown,
	Martian
}
