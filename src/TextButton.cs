using Gameplay;

/// <summary>
/// A rectangle button whose label shows a localized caption.
/// </summary>
public class TextButton : RectangleButton
{
	private string caption = string.Empty;

	public string Caption
	{
		get { return caption; }
		set
		{
			caption = value;
			tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
			if (mesh != null)
				Localizer2.Instance.ApplyText(mesh, caption);
		}
	}
}
