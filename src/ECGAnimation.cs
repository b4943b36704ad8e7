using UnityEngine;

/// <summary>
/// The heart monitor line on the defibrillator panel.
/// </summary>
public class ECGAnimation : MonoBehaviour
{
	/// <summary>
	/// Greys every sprite of the line, as a monitor with no pulse.
	/// </summary>
	public void SetGray()
	{
		tk2dBaseSprite[] sprites = GetComponentsInChildren<tk2dBaseSprite>();
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].color = Color.gray;
		}
	}
}
