using UnityEngine;

/// <summary>
/// A category header in the shop's item row: the axis it scrolls along and where it was placed.
/// </summary>
public class GUIHeader : MonoBehaviour
{
	public Axis ScrollAxis;
	public Vector3 StartPosition;
}
