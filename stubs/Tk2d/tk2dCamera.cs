// Stand-in for 2D Toolkit's tk2dCamera, written for this project: a camera the size of the screen with y up.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	static float Width { get { return UnityEngine.Screen.width; } }
	static float Height { get { return UnityEngine.Screen.height; } }

	static tk2dCamera _inst;

	// The camera whose Awake ran last; a scene without one gets the placeholder object "tk2dCamera".
	public static tk2dCamera inst
	{
		get
		{
			if (_inst == null)
			{
				_inst = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
			}
			return _inst;
		}
	}

	public float zoomScale = 1f;

	void Awake()
	{
		_inst = this;
	}

	public Camera mainCamera
	{
		get { return camera; }
	}

	public Vector2 TargetResolution
	{
		get { return new Vector2(Width, Height); }
	}

	public Vector2 ScaledResolution
	{
		get { return new Vector2(Width, Height); }
	}

	// As in 2D Toolkit: x runs left to right, y from the top edge (yMin) down to the bottom edge (yMax).
	public Rect ScreenExtents
	{
		get { return new Rect(0f, Height, Width, -Height); }
	}
}
