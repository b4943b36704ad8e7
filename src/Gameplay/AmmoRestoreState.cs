/*
 * Rebuilds the player's loadout in a single pass when this tutorial step is entered. OnEnter
 * starts a round, resets weapons, copies explosion, ammo and inventory values back from
 * AmmoSnapshot, and resets health and lives. It then completes the step and opens the tutorial
 * dialog box. The constructor only sets the step's gameState from ValueTable.
 */
using UnityEngine;

namespace Gameplay {
	public sealed class AmmoRestoreState : TutorialStepBase {
		public AmmoRestoreState() {
			gameState = (Constants.GameStateType)ValueTable.GetInt(63363);
		}
		
		public override void OnEnter() {
			base.OnEnter();
			LevelManager.Instance.PlayerStats.StartRound();
			for (int i = ValueTable.GetInt(63291); i < ValueTable.GetInt(63299); i = i + ValueTable.GetInt(63295)) {
				PlayerController.Instance.IncrementNamedCounter(StringTable.Get(12722));
			}
			LevelManager.Instance.Weapons.ResetWeapons();
			// The argument is the gap between the saved AmmoSnapshot.LastUsed and the current
			// ExplosionCounter, so with 2 saved and 5 current it passes -3.
			PlayerController.Instance.AddExplosions(AmmoSnapshot.LastUsed - PlayerController.Instance.ExplosionCounter);
			LevelManager.Instance.Weapons.WeaponSlots[ValueTable.GetInt(63303)] = PlayerController.Instance.WeaponPresets[ValueTable.GetInt(63307)].Levels[ValueTable.GetInt(63311)];
			LevelManager.Instance.Weapons.WeaponSlots[ValueTable.GetInt(63315)] = PlayerController.Instance.WeaponPresets[ValueTable.GetInt(63319)].Levels[ValueTable.GetInt(63323)];
			// Copies by AmmoSnapshot.Clips length; Ammunition and the target arrays must be at
			// least that long.
			for (int j = ValueTable.GetInt(63327); j < AmmoSnapshot.Clips.Length; j = j + ValueTable.GetInt(63331)) {
				PlayerController.Instance.CurrentAmmoClips[j] = AmmoSnapshot.Clips[j];
				LevelManager.Instance.Weapons.CurrentAmmunition[j] = AmmoSnapshot.Reserve[j];
			}
			// This runs only after the clip and reserve arrays are copied, so the HUD text shows
			// the restored counts.
			LevelManager.Instance.Hud.UpdateAmmoText();
			PlayerController.Instance.InventoryCounts[ValueTable.GetInt(63335)] = AmmoSnapshot.Counts[ValueTable.GetInt(63339)];
			PlayerController.Instance.InventoryCounts[ValueTable.GetInt(63343)] = AmmoSnapshot.Counts[ValueTable.GetInt(63347)];
			LevelManager.Instance.PlayerHealth.MaxHealth = LevelManager.Instance.PlayerHealth.MaxHealth / ValueTable.GetInt(63351);
			LevelManager.Instance.PlayerHealth.Lives = ValueTable.GetInt(63355);
			// This is set after the MaxHealth division, so health starts full at the new maximum
			// rather than the old one.
			LevelManager.Instance.PlayerHealth.CurrentHealth = LevelManager.Instance.PlayerHealth.MaxHealth;
			playersRoot = GameObject.Find(StringTable.Get(67));
			SetPlayersActive(ValueTable.GetInt(63359) != 0);
			CompleteStep();
			((TutorialManager)LevelManager.Instance).DialogBox.Open();
		}
	}
}
