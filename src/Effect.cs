/// <summary>
/// What an Effects component animates.
/// </summary>
public enum Effect
{
	Alpha,
	AlphaText,
	ColorText,
	Scale,
	ScaleX,
	ScaleY
}
