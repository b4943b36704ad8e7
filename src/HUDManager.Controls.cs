using UnityEngine;
using Gameplay;

/// <summary>
/// Switches of the HUD that the level states and the level GUI call, built on the panel methods.
/// </summary>
public partial class HUDManager
{
	/// <summary>
	/// Writes every counter and gauge again from the current values.
	/// </summary>
	public void RefreshDisplay()
	{
		UpdateAmmoText();
		UpdateMediKitText();
		UpdateExplosionText();
		UpdateGaugeRotations();
		SetStatText();
	}

	/// <summary>
	/// Brings in the control panels and the counters.
	/// </summary>
	public void ShowDisplay()
	{
		StartPanelCycle();
		ShowWeaponPanel();
	}

	public void SetControlsVisible()
	{
		SetControlsVisible(true);
	}

	public void SetControlsVisible(bool visible)
	{
		if (visible)
		{
			StartPanelCycle();
		}
		else
		{
			StartPanelCycleSlow();
		}
	}

	/// <summary>
	/// The panels stay on screen, but none of their buttons takes a press.
	/// </summary>
	public void DisableControls()
	{
		SetAmmoButtonInteractable(false);
		SetMediKitInteractable(false);
		SetExplosionButtonInteractable(false);
		SetShieldButtonInteractable(false);
	}

	/// <summary>
	/// Hides the medikit, explosion and pause panels; the ammo panel stays.
	/// </summary>
	public void HidePowerUps()
	{
		HideMediKitPanel();
		HideExplosionPanel();
		HideShieldPanel();
	}

	public void SetAmmoVisible(bool visible)
	{
		if (visible)
		{
			ShowAmmoPanel();
		}
		else
		{
			HideAmmoPanel();
		}
	}

	public void SetMediKitCounterVisible(bool visible)
	{
		if (visible)
		{
			ShowMediKitPanel();
		}
		else
		{
			HideMediKitPanel();
		}
	}

	public void SetExplosionCounterVisible(bool visible)
	{
		if (visible)
		{
			ShowExplosionPanel();
		}
		else
		{
			HideExplosionPanel();
		}
	}

	/// <summary>
	/// The tutorial's continue is the explosion button, which breaks the gate.
	/// </summary>
	public void SetContinueButtonVisible(bool visible)
	{
		SetExplosionCounterVisible(visible);
	}

	/// <summary>
	/// The shield panel is the button that pauses the game.
	/// </summary>
	public void SetPauseButtonVisible(bool visible)
	{
		if (visible)
		{
			ShowShieldPanel();
		}
		else
		{
			HideShieldPanel();
		}
	}

	/// <summary>
	/// The gun sprite is the attack button.
	/// </summary>
	public void SetAttackButtonVisible(bool visible)
	{
		GunSprite_go.SetActive(visible);
	}

	/// <summary>
	/// The reload ring around the gun is the target mark.
	/// </summary>
	public void SetTargetVisible(bool visible)
	{
		ReloadRing_go.SetActive(visible);
	}

	public void SetExplosionButtonHighlighted(bool highlighted)
	{
		ExploButton_b.GetComponent<tk2dSprite>().color = highlighted ? ColorPalette.Highlight : Color.white;
	}

	public void SetMediKitButtonHighlighted(bool highlighted)
	{
		MedButton_b.GetComponent<tk2dSprite>().color = highlighted ? ColorPalette.Highlight : Color.white;
	}

	/// <summary>
	/// Blinks the counters green while an effect plays.
	/// </summary>
	public void SetEffectActive(bool active)
	{
		if (active)
		{
			GreenBlinkFXplayer.Play();
		}
		else
		{
			GreenBlinkFXplayer.Stop();
		}
	}
}
