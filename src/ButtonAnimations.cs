/// <summary>
/// How a Button reacts to a click: no animation, or the scale and offset pop of ApplyAnimationState.
/// </summary>
public enum ButtonAnimations
{
	None,
	ColorChangeOnClick
}
