/*
 * Lets the player pick a display language. ShowEffect finds and localizes the title mesh and looks
 * up the main menu scene logic. Action applies the chosen language, stores it in the save data,
 * refreshes the menu layout and pops the page.
 */
using System;
using UnityEngine;
using SimpleJSON;
using Gameplay;

public class LanguageGUIController : AnimatedTextBase {

    tk2dTextMesh LanguageText;
    MainMenuSceneLogic mainmenuscenelogic;
    /// <summary>
    /// Keeps its previous value, empty at first, when Action gets a name not in the switch; that
    /// value is still applied and saved.
    /// </summary>
    private String Language = String.Empty;
	public LanguageGUIController () {}

    public override void Action (string action)
    {
        switch (action)
        {
            case "portuguese":
                Language = action;
                break;
            case "chinese":
                Language = action;
                break;
            case "english":
                Language = action;
                break;
            case "french":
                Language = action;
                break;
            case "german":
                Language = action;
                break;
            case "italian":
                Language = action;
                break;
            case "japanese":
                Language = action;
                break;
            case "korean":
                Language = action;
                break;
            case "russian":
                Language = action;
                break;
            case "spanish":
                Language = action;
                break;
            case "arabic":
                Language = action;
                break;
			case "indonesian":
				Language = action;
				break;
			case "thai":
				Language = action;
				break;
            case "turkish":
                Language = action;
                break;
            default:
                break;
        }
        // The language name goes into the player's LastSceneName and is saved at once.
        // mainmenuscenelogic is set only in ShowEffect, so ShowEffect must run before Action.
        Localizer2.Instance.SetLanguage(Language);
        SaveManager.Instance.Player.LastSceneName = Language;
        SaveManager.Instance.SavePrimary();
        mainmenuscenelogic.RefreshLayout();

        PageNavigator.Instance.Pop();
    }

    public override void ShowEffect()
    {
        // The title mesh is found before base.ShowEffect runs.
        LanguageText = transform.FindChild("Title").GetComponent<tk2dTextMesh>();

		base.ShowEffect();

        Localizer2.Instance.ApplyText(LanguageText, "Title");
        mainmenuscenelogic = GameObject.Find("MainMenuScene").GetComponent<MainMenuSceneLogic>();


    }

}
