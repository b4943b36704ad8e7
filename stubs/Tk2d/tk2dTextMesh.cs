// Stand-in for 2D Toolkit's tk2dTextMesh, written for this project: holds its values and prints what Commit shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	string _text = string.Empty;
	string _committed = string.Empty;
	Color _color = Color.white;
	Vector3 _scale = Vector3.one;
	int _maxChars = 16;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public int maxChars
	{
		get { return _maxChars; }
		set { _maxChars = value; }
	}

	// The screen shows the text from here on; a line is printed only when it differs from the last one shown.
	public void Commit()
	{
		string shown = _text ?? string.Empty;
		if (shown == _committed)
		{
			return;
		}
		_committed = shown;
		Engine.Print("text " + Engine.PathOf(transform) + ": " + shown);
	}
}
