using UnityEngine;
using Gameplay;

public class TutorialGUIManager : GUIManager
{
	TutorialMessage mMessage;
	TutorialBannerGUIController bannerGUIController;

	public TutorialGUIManager() : base()
	{
	}

	void Start()
	{
		// Message and banner start hidden; they are shown only on request.
		mMessage = GameObject.Find("Tutorial_Message").GetComponent<TutorialMessage>();
		mMessage.HideEffect();
		
		bannerGUIController = GameObject.Find("TutorialBanner").GetComponent<TutorialBannerGUIController>();
		bannerGUIController.HideEffect();
	}

	public override void Action(string action)
	{
		LevelManager.Instance.GetStageData().OnStateMessage(action);
	}

	public void ShowMessage( Constants.GameStateType state )
	{
		// Page keys are built from the state name, with suffixes for keyboard and gamepad
		// variants.
		PageNavigator.Instance.Show( mMessage, state.ToString(), state.ToString()+"_Normal", state.ToString()+"_Gamepad", (DialogButtons)ValueTable.GetInt(64183));
	}

	public void HideBanner( )
	{
		// Pushing the banner page shows it, and its own routine then fades it, pops it and moves the
		// tutorial on: the push is what dismisses it.
		PageNavigator.Instance.Push( bannerGUIController );
	}
}
