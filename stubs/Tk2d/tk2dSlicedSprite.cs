// Stand-in for 2D Toolkit's tk2dSlicedSprite, written for this project: a sprite that also holds its dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	Vector2 _dimensions;

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}
