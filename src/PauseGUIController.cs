/*
 * Runs a pause panel with two toggle buttons, a coin total and up to four objective rows. Awake
 * caches the speaker sprite, the "Line" sprite beside it and the objectives-complete panel. Start
 * localizes the headers, takes the sprite collection and caches the rows, so it must run before
 * ShowEffect uses them. ShowEffect refreshes the panel each time it is shown, reading
 * CheckpointManager.IsPrimaryUnlocked and PlayerController.IsMuted for the toggles and GameData
 * for the objectives. Action maps button names to resuming, the exit prompt, the toggles or
 * returning to the menu, and saves the vibration choice.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class PauseGUIController : AnimatedTextBase
{
	private Transform SoundButtonSprite;
	private Transform VibrationButtonSprite;
	private tk2dSpriteCollectionData guiSpriteData;
	private GameObject objectiveCompleteGui = null;
	/// <summary>
	/// Only entries 0 to 3 are filled in Start, so the code assumes at most four active objectives;
	/// later entries stay null.
	/// </summary>
	private Transform[] objectiveRows = new Transform[100];
	
	public PauseGUIController() : base()
	{
	}
	
	private void Awake()
	{
		SoundButtonSprite = transform.FindChild("VolumeButton").FindChild("SpeakerSprite");
		// The "Line" sprite is a sibling of the speaker sprite under VolumeButton, not a child of
		// it.
		VibrationButtonSprite = SoundButtonSprite.parent.FindChild("Line");
		objectiveCompleteGui = transform.FindChild("Objectives").FindChild("Panel").gameObject;
	}
	
	private void Start()
	{
		Localizer2.Instance.ApplyText(transform.FindChild("ObjectiveHeaderLabel").GetComponent<tk2dTextMesh>(), "pause_game_gui_objectives");
		Localizer2.Instance.ApplyText(objectiveCompleteGui.transform.FindChild("ObjectiveCompleteText").GetComponent<tk2dTextMesh>(), "pause_game_gui_objectives_complete");
		
		// Both toggles swap sprites from this one collection, which is taken from the speaker
		// sprite.
		guiSpriteData = SoundButtonSprite.GetComponent<tk2dSprite>().Collection;
		Transform objectivesContainer = transform.FindChild("Objectives");
		for (int i = 0; i < 4; i++)
		{
			// Rows are named from one, so index 0 holds "Objective1".
			objectiveRows[i] = objectivesContainer.FindChild("Objective" + (i + 1));
		}
	}
	
	public override void ShowEffect()
	{
		base.ShowEffect();
		
		if (CheckpointManager.Instance.IsPrimaryUnlocked)
		{
			SoundButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonSoundOn");
		}
		else
		{
			SoundButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonSoundOff");
		}
		if (PlayerController.Instance.IsMuted)
		{
			VibrationButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonVibrationOn");
		}
		else
		{
			VibrationButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonVibrationOff");
		}
		
		// When no active object has this name, the scroll reset is skipped.
		GameObject feedback = GameObject.Find("FeedbackMessage");
		if (feedback != null)
		{
			feedback.GetComponent<FeedbackMessage>().ResetScroll();
		}
		
		GameObject coinsButton = transform.FindChild("Coins").gameObject;
		tk2dTextMesh coinsLabel = coinsButton.GetComponent<tk2dTextMesh>();
		string coinsString = Localizer2.Instance.GetLocalizedString("Coins");
		string coinsFormat = " : {0}";
		int coins = PlayerController.Instance.Score;
		// The N0 format adds the current culture's group separator and no decimals, so 12345 coins
		// gives "Coins : 12,345" in an English culture.
		coinsLabel.text = coinsString + string.Format(coinsFormat, coins.ToString("N0"));
		coinsButton.GetComponent<tk2dTextMesh>().Commit();
		
		tk2dTextMesh targetLabel = null;
		GameObject targetEntry;
		ProgressBar bar;
		// With no active objectives, all four rows are hidden and the complete panel is shown
		// instead.
		if (GameData.Instance.GetActiveObjectiveCount() == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				objectiveRows[i].gameObject.SetActive(false);
			}
			objectiveCompleteGui.SetActive(true);
		}
		else
		{
			objectiveCompleteGui.SetActive(false);
			int row = 0;
			foreach (KeyValuePair<Constants.ObjectiveType, Objective> target in GameData.Instance.ActiveObjectives)
			{
				objectiveRows[row].gameObject.SetActive(true);
				// Set the title
				targetEntry = objectiveRows[row].FindChild("Title").gameObject;
				targetLabel = targetEntry.GetComponent<tk2dTextMesh>();
				targetLabel.text = target.Value.Title;
				// Setting maxChars to the text length gives the mesh room for the whole string
				// before Commit rebuilds it.
				targetLabel.maxChars = targetLabel.text.Length;
				targetLabel.Commit();
				
				// Set the explanation
				targetEntry = objectiveRows[row].FindChild("Description").gameObject;
				targetLabel = targetEntry.GetComponent<tk2dTextMesh>();
				targetLabel.text = target.Value.Description;
				targetLabel.maxChars = targetLabel.text.Length;
				targetLabel.Commit();
				
				// Set the target progress
				targetEntry = objectiveRows[row].FindChild("TargetProgress").gameObject;
				targetLabel = targetEntry.GetComponent<tk2dTextMesh>();
				// The prize amount is the first format argument, and the currency name, looked up
				// by the integer value of Prize.Kind, is the second.
				targetLabel.text = string.Format(Localizer2.Instance.GetLocalizedString("ingame_gui_target_progress"), target.Value.Prize.Amount.ToString(), Data.Catalog.CurrencyNames[(int)target.Value.Prize.Kind]);
				targetLabel.maxChars = targetLabel.text.Length;
				targetLabel.Commit();
				
				// Update the progress bar value
				targetEntry = objectiveRows[row].FindChild("ProgressBar").gameObject;
				bar = targetEntry.GetComponent<ProgressBar>();
				// Two different enum types are compared through their integer values.
				if ((int)target.Value.Tracker.Mode == (int)Constants.CounterType.Up)
				{
					// Counting up adds Current to Increment before dividing by Target, e.g. Current 3,
					// Increment 2, Target 10 gives 0.5; a Target of zero yields infinity or NaN.
					bar.Value = ((float)target.Value.Tracker.Current + (float)target.Value.Tracker.Increment) / (float)target.Value.Tracker.Target;
				}
				else
				{
					// Any other counter kind shows only Increment over Target and ignores Current.
					bar.Value = (float)target.Value.Tracker.Increment / (float)target.Value.Tracker.Target;
				}
				row = row + 1;
			}
			// Rows after the last filled one are hidden, so two objectives hide rows 2 and 3.
			for (int i = row; i < 4; i++)
			{
				objectiveRows[i].gameObject.SetActive(false);
			}
		}
	}
	
	public override void Action(string name)
	{
		switch (name)
		{
		case "back":
			LevelManager.Instance.GuiManager.ResumeMission();
			break;
		case "menu":
			LevelManager.Instance.GuiManager.ShowExitMessage();
			break;
		case "sound":
			// Each toggle reads the current flag and calls the opposite helper, which changes the
			// sprite and the state together.
			if (CheckpointManager.Instance.IsPrimaryUnlocked)
			{
				DeactivateSound();
			}
			else
			{
				ActivateSound();
			}
			break;
		case "vibration":
			if (PlayerController.Instance.IsMuted)
			{
				DeactivateVibration();
			}
			else
			{
				ActivateVibration();
				// ActivateVibration has just set IsMuted to true, so a device that supports
				// vibration vibrates once when the switch is turned on.
				if (PlayerController.Instance.IsMuted && SystemInfo.supportsVibration)
				{
					Handheld.Vibrate();
				}
			}
			// Saved as the main menu's switch saves it: quitting the level reloads the save.
			SaveManager.Instance.Player.IsAutoAim = PlayerController.Instance.IsMuted;
			SaveManager.Instance.SavePrimary();
			break;
		case "retry":
			// The level returns to the menu first, and then the pause page is popped off the
			// navigator.
			LevelManager.Instance.ReturnToMenu();
			PageNavigator.Instance.Pop();
			break;
		}
	}
	
	/// <summary>
	/// The sprite is updated here directly, without waiting for the next ShowEffect.
	/// </summary>
	private void DeactivateSound()
	{
		SoundButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonSoundOff");
		CheckpointManager.Instance.DisablePrimary();
	}
	
	private void ActivateSound()
	{
		SoundButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonSoundOn");
		CheckpointManager.Instance.EnablePrimary();
	}
	
	private void DeactivateVibration()
	{
		VibrationButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonVibrationOff");
		// IsMuted holds the vibration state: false means off and true means on, as ShowEffect
		// reads it.
		PlayerController.Instance.IsMuted = false;
	}
	
	private void ActivateVibration()
	{
		VibrationButtonSprite.GetComponent<tk2dSprite>().spriteId = guiSpriteData.GetSpriteIdByName("ButtonVibrationOn");
		PlayerController.Instance.IsMuted = true;
	}
}
