/*
 * Shows a rating prompt. Start caches the Title mesh, ShowEffect localizes it each time the window
 * appears, and Action either pops the page on "cancel" or opens SceneKeys.StoreUrl on "rating".
 */
using UnityEngine;
using Gameplay;

public class RatingWindowGUIController : AnimatedTextBase
{
	private tk2dTextMesh title;
	
	private void Start()
	{
		title = gameObject.transform.FindChild("Title").GetComponent<tk2dTextMesh>();
	}
	
	public override void ShowEffect()
	{
		base.ShowEffect();
		Localizer2.Instance.ApplyText(title, "in_game_gui_rating_title");
	}
	
	public override void HideEffect()
	{
		base.HideEffect();
	}
	
	public override void Action(string action)
	{
		switch (action)
		{
		case "cancel":
			PageNavigator.Instance.Pop();
			break;
		case "rating":
			Application.OpenURL(SceneKeys.StoreUrl);
			break;
		default:
			break;
		}
	}
}
