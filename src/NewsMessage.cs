/*
 * Shows one content item from ContentLoader as a popup with title, picture and caption inside a
 * background sized to fit them. ApplyIcon must run before ComputeSize, since BackgroundSize reads
 * the picture it assigns, and sizing must come before positioning, which uses the background's
 * bounds. The first action opens the content's file path as a URL and closes; the second only
 * closes, releasing the content and saving player state.
 */
using UnityEngine;
using Gameplay;

public class NewsMessage : MenuItem {
	/// <summary>
	/// Assigned in ApplyIcon; BackgroundSize needs it set.
	/// </summary>
	private GameObject image;
	private float MAX_X_TEX_SIZE = ValueTable.GetFloat(3432);
	private float MAX_Y_TEX_SIZE = ValueTable.GetFloat(3436);
	
	private float calculatedAverageScale = ValueTable.GetFloat(3440);
	private Vector3 textureSizeTemp = Vector3.one;

	protected override Vector3 BackgroundSize
	{
		get
		{
			// The picture's size is carried on its x and z scale; the result's z stays 1.
			textureSizeTemp.x = image.transform.localScale.x;
			textureSizeTemp.y = image.transform.localScale.z;
			return textureSizeTemp;
		}
	}

	protected override void LayoutItem()
	{
		SetText(TitleMesh, ContentLoader.Instance.Source.Name);
		SetText(SubtitleMesh, ContentLoader.Instance.Source.Caption);
		
		ApplyIcon();
		ComputeSize();

		// Mathf.Max merges adjacent gaps so the larger spacing wins instead of both adding.
		TitleMesh.transform.localPosition = new Vector3(ValueTable.GetFloat(3364),
		                                                Background.renderer.bounds.extents.y - Mathf.Max(Padding, TitleSpacing),
		                                                ValueTable.GetFloat(3368));
		image.transform.localPosition = new Vector3(ValueTable.GetFloat(3372),
		                                            TitleMesh.transform.localPosition.y
		                                            - TitleMesh.renderer.bounds.size.y
		                                            - Mathf.Max(TitleSpacing, SubtitleSpacing)
		                                            - BackgroundSize.y / ValueTable.GetFloat(3376),
		                                            ValueTable.GetFloat(3380));
		SubtitleMesh.transform.localPosition = new Vector3(ValueTable.GetFloat(3384),
		                                                   image.transform.localPosition.y
		                                                   - BackgroundSize.y / ValueTable.GetFloat(3388)
		                                                   - Mathf.Max(IconSpacing, SubtitleSpacing),
		                                                   ValueTable.GetFloat(3392));
		// Texts and picture are placed top to bottom: title under the top edge, then picture, then
		// body text. The buttons follow, as the left one is laid over the placed picture.
		ApplyLayout();
		PositionOnScreen();
	}
	
	protected override void ApplyIcon() 
	{
		
		image = transform.FindChild("Picture").gameObject;
		
		if (ContentLoader.Instance.Source.Texture != null) 
		{
			image.renderer.material.mainTexture = ContentLoader.Instance.Source.Texture;
			// One factor for both axes keeps the aspect ratio; a texture twice as wide as
			// MAX_X_TEX_SIZE gets a factor of at most 0.5, ending MAX_X_TEX_SIZE wide.
			calculatedAverageScale = Mathf.Min(Mathf.Min(ValueTable.GetFloat(3396), MAX_X_TEX_SIZE / image.renderer.material.mainTexture.width), Mathf.Min(ValueTable.GetFloat(3400), MAX_Y_TEX_SIZE / image.renderer.material.mainTexture.height));
			
			image.transform.localScale = new Vector3(image.renderer.material.mainTexture.width, 
			                                         ValueTable.GetFloat(3404), 
			                                         image.renderer.material.mainTexture.height) * calculatedAverageScale;
		}
		else 
		{
			// Zero scale hides the picture and makes BackgroundSize report zero width and height.
			image.transform.localScale = Vector3.zero;
		}
	}
	
	protected override void ApplyLayout()
	{
		LeftSlot.localPosition = image.transform.localPosition; 
		LeftSlot.GetComponent<RectangleButton>().dimensions = BackgroundSize / ValueTable.GetFloat(3408);
		
		// Top-right corner, inset by Padding and the slot's own half size.
		RightSlot.localPosition = new Vector3
			(Background.renderer.bounds.extents.x - Padding
			- RightSlot.renderer.bounds.extents.x,
			 Background.renderer.bounds.extents.y - Padding
			 - RightSlot.renderer.bounds.extents.y,
			 ValueTable.GetFloat(3412));
	}
	
	protected override void ComputeSize() 
	{
		Background.transform.localPosition = Vector3.forward;
		// Width is the widest row plus its margins; height sums every row and gap, and the gap
		// next to the picture uses Padding instead of IconSpacing when the picture height equals a
		// configured value.
		Background.dimensions = new Vector2(
			Mathf.Max(Mathf.Max(TitleMesh.renderer.bounds.size.x + ValueTable.GetFloat(3416)*(Mathf.Max(Padding, TitleSpacing) + RightSlot.renderer.bounds.size.x + Padding), SubtitleMesh.renderer.bounds.size.x + ValueTable.GetFloat(3420)*Mathf.Max(Padding, SubtitleSpacing)), BackgroundSize.x + ValueTable.GetFloat(3424) * Mathf.Max(Padding, IconSpacing)),
			Mathf.Max(Padding, TitleSpacing)
			+ TitleMesh.renderer.bounds.size.y 
			+ Mathf.Max(TitleSpacing, SubtitleSpacing) 
			+ SubtitleMesh.renderer.bounds.size.y
			+ Mathf.Max(SubtitleSpacing, BackgroundSize.y == ValueTable.GetFloat(3428) ? Padding : IconSpacing)
			+ BackgroundSize.y
			+ Mathf.Max(Padding, IconSpacing));
	}
	
	protected override void OnFirstAction() 
	{
		Application.OpenURL(ContentLoader.Instance.Source.FilePath);
		Close();
	}
	
	protected override void OnSecondAction()
	{
		Close();
	}
	
	private void SetText(tk2dTextMesh textMesh, string newString)
	{
		textMesh.text = newString;
		// Raising maxChars to the string length lets the mesh show all of it after Commit.
		textMesh.maxChars = textMesh.text.Length;
		textMesh.Commit();
	}

	private void Close()
	{
		// Player state is reloaded from the world before the primary save is written.
		ContentLoader.Instance.SavePositionAndRelease();
		SaveManager.Instance.Player.LoadFromWorld();
		SaveManager.Instance.SavePrimary();
	}
}
