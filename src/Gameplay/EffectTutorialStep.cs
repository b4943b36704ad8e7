/*
 * Tutorial step for a gate effect: entering stops spawning, leaves only the attack button visible
 * and, on the first entry, opens the weapon panel and sets inventory slot 3 to one. OnExit, after
 * a one-second wait, completes the step or, once effectPlaying is set, freezes time and plays the
 * gate particles with a continue prompt.
 */
using UnityEngine;

namespace Gameplay
{
public sealed class EffectTutorialStep : TutorialStepBase  {
ParticleSystem gateParticles;
int enterCount;

public EffectTutorialStep() {
	gameState = Constants.GameStateType.TUTORIAL_BREAK_GATE_STATE;
	weaponSlot = GameObject.Find(StringTable.Get(3579)).transform.FindChild(StringTable.Get(1243));
	// Every OnEnter increments it, so the enterCount == 1 branches run on the first entry.
	enterCount = 0;
}

public override void OnEnter() {
	base.OnEnter();
	
	((TutorialManager)LevelManager.Instance).StopSpawning();
	feedback.ResetScroll();
	 enterCount++;
	 

	gateParticles = GameObject.Find(StringTable.Get(20104)).transform.particleSystem;

	// Replaces the base default of 2 seconds.
	waitDuration = 1.0f;

	LevelManager.Instance.GuiManager.SetFlagOff();
	LevelManager.Instance.Hud.SetControlsVisible(false);
	LevelManager.Instance.Hud.SetAttackButtonVisible(true);
	
	if(enterCount == 1)
	{
		
		LevelManager.Instance.Hud.ShowWeaponPanel();
		PlayerController.Instance.InventoryCounts[3] = 1;
	}
}
 
public override void OnExit() {
	base.OnExit();
	// base.OnExit has just added Time.deltaTime, so this compares the running total against
	// waitDuration.
	if(elapsedTime >= waitDuration)
	{
		if(effectPlaying == false)
		{
			LevelManager.Instance.GuiManager.SetFlagOn();
			if(enterCount == 1)
				GoToState(gameState);
			else
				effectPlaying = true;
			
			CompleteStep();
		}
		else
		{
			// Pausing makes Time.deltaTime zero, so elapsedTime stops growing from here on.
			if(Time.timeScale == 1)
			{
				Time.timeScale = 0;
			}
			if(gateParticles.isPlaying == false)
			{
				gateParticles.renderer.enabled = true;
				gateParticles.Play();
				LevelManager.Instance.Hud.SetEffectActive(true);
			
				PageNavigator.Instance.ZoomLevel = ColorPalette.HighlightWidth;
			}
				if(GameSettings.Instance.ControlScheme == 0)
				{
			if(feedback.renderer.enabled == false)
			{
					feedback.Enqueue(StringTable.Get(20133), Color.white, 70, 115);
					 
					LevelManager.Instance.Hud.SetContinueButtonVisible(true);
			}
				}
			 
		}
	}
	 
}
 
 
public override void OnUpdate() {
	base.OnUpdate();
}

}
}
