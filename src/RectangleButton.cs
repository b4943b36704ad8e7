using UnityEngine;

/// <summary>
/// A button hit inside a rectangle around its position. dimensions holds the half width and half
/// height; while it is zero the renderer's extents are used.
/// </summary>
public class RectangleButton : Button
{
	public Vector3 dimensions = Vector3.zero;

	protected override bool HitTest(Vector2 point)
	{
		Vector2 half = dimensions == Vector3.zero ? Extents : new Vector2(dimensions.x, dimensions.y);
		Vector3 center = transform.position;
		return Mathf.Abs(point.x - center.x) <= half.x && Mathf.Abs(point.y - center.y) <= half.y;
	}
}
