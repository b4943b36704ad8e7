/// <summary>
/// Input lock levels kept by GameSettings; a higher level blocks more screens. Levels above None
/// come from the value table.
/// </summary>
public enum InputLockLevel
{
	None
}
