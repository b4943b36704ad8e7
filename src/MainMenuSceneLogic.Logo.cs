using System.Collections;
using UnityEngine;
using Gameplay;

public partial class MainMenuSceneLogic
{
	/// <summary>
	/// Plays the logo effect and waits for it. Before the tap the title stays up and waits for it;
	/// after the tap, once the title is hidden, the menu opens: the background lights pulse, the
	/// unlock badge shows when a weapon can be bought, and the daily reward page, the name dialog or
	/// the news item comes up. Input is switched back on at the end.
	/// </summary>
	private IEnumerator PlayLogoSequence()
	{
		bool openMenu = !_titleSprite.renderer.enabled;
		FXPlayer logoPlayer = _logoGo.GetComponent<FXPlayer>();
		logoPlayer.Play();
		do
		{
			yield return null;
		}
		while (logoPlayer.IsPlaying);

		if (openMenu)
		{
			_menuRootGo.SetActive(true);
			GameObject.Find(StringTable.Get(22457)).GetComponent<BgLightEffect>().StartPulse();
			if (CanUnlockWeapon())
			{
				StartCoroutine(NameBadgeCoroutine());
			}
			if (PlayerController.Instance.DailyBonusReady)
			{
				PageNavigator.Instance.Push(_welcomeBackGuiController);
			}
			else if (SaveManager.Instance.Player.PlayerName == StringTable.GetString(5766))
			{
				// A player still under the default name is asked for one; the typed name is saved.
				PageNavigator.Instance.Push(_insertNameGuiController);
				_insertNameGuiController.SetResultCallback(delegate(bool confirmed)
				{
					SaveManager.Instance.Player.PlayerName = _insertNameGuiController.transform.FindChild("NameDialog").FindChild("NameInput").GetComponent<tk2dTextMesh>().text;
					SaveManager.Instance.SavePrimary();
				});
			}
			else if (!ContentLoader.Instance.IsSourceMissing)
			{
				PageNavigator.Instance.Show(_newsMessage);
			}
		}
		SetFlagOn();
	}
}
