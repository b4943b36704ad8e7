/*
 * Runs a scripted weapon tutorial as a step counter: OnEnter resets the counter and caches scene
 * objects, and OnExit, once elapsedTime has reached waitDuration, tests the current step's
 * condition and, if it holds, applies that step's HUD, ammo and effect changes and advances the
 * counter. Every index, threshold, flag and increment comes from ValueTable by numeric key, so the
 * order in which steps are visited depends on those values. Steps 1 and 4 start the muzzle flash
 * and zoom, and steps 2 and 7 stop them and reset time scale and volume.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class TutorialSequence : TutorialStepBase
	{
		private Transform muzzleFlashPosition;

		private ParticleSystem muzzleFlash;

		/// <summary>
		/// Step counter for the switch in OnExit; only values 0 to 8 have a case, and any other
		/// value makes OnExit do nothing.
		/// </summary>
		private int step;

		public TutorialSequence()
		{
			// GameObject.Find returns null when no active object has the name, so the transform
			// access on the next line throws if the HUD object is absent.
			playersRoot = GameObject.Find("CurrentAmmo");
			weaponSlot = GameObject.Find("WeaponRotateHUD").transform.FindChild("Cross");
			// Read once at construction; case 1 jumps to this state when no effect is playing.
			gameState = (Constants.GameStateType)ValueTable.GetInt(64179);
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// Each entry restarts the counter from the table rather than continuing where it was
			// left.
			step = ValueTable.GetInt(63915);
			muzzleFlashPosition = GameObject.Find("MuzzleFlashPosition").transform;
			muzzleFlash = GameObject.Find("MuzzleFlash").transform.particleSystem;
			waitDuration = ValueTable.GetFloat(63919);
			// Case 7 reduces this lock level later, and case 4 raises a lock level again.
			GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(63923));
		}

		public override void OnExit()
		{
			base.OnExit();
			// No step can act until the wait has passed, so each step's condition is only tested
			// after waitDuration.
			if (elapsedTime >= waitDuration)
			{
				switch (step)
				{
				case 0:
					// Holds at step 0 until the marker has been scaled to exactly zero.
					if (muzzleFlashPosition.localScale == Vector3.zero)
					{
						LevelManager.Instance.Hud.SetTargetVisible(ValueTable.GetInt(63927) != 0);
						// Setting elapsedTime here restarts the wait, which delays the next step's
						// check.
						elapsedTime = ValueTable.GetFloat(63931);
						step += ValueTable.GetInt(63935);
					}
					break;
				case 1:
					// Case 1 leaves the tutorial when no effect is playing; otherwise it waits
					// until no page is shown before starting the flash.
					if (!effectPlaying)
					{
						GoToState(gameState);
					}
					else if (!PageNavigator.Instance.HasCurrentPage)
					{
						muzzleFlash.Play();
						PageNavigator.Instance.ZoomLevel = ColorPalette.HighlightWidth;
						LevelManager.Instance.Weapons.CurrentAmmunition[ValueTable.GetInt(63939)] = ValueTable.GetInt(63943);
						PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(63947)] = ValueTable.GetInt(63951);
						LevelManager.Instance.Hud.SetAmmoVisible(ValueTable.GetInt(63955) != 0);
						feedback.Enqueue("ExplanationText", Color.white, ValueTable.GetFloat(63959), ValueTable.GetInt(63963));
						step += ValueTable.GetInt(63967);
					}
					break;
				case 2:
					if ((int)LevelManager.Instance.Weapons.CurrentWeapon == ValueTable.GetInt(63971))
					{
						CheckpointManager.Instance.SetMasterVolume(ValueTable.GetFloat(63975));
						Time.timeScale = ValueTable.GetFloat(63979);
						// Pause, Clear and Stop together halt emission and remove particles
						// already on screen; case 7 repeats this sequence.
						muzzleFlash.Pause();
						muzzleFlash.particleSystem.Clear();
						muzzleFlash.Stop();
						PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(63983);
						((TutorialManager)LevelManager.Instance).ShowStep(ValueTable.GetInt(63987));
						feedback.Hide();
						LevelManager.Instance.Hud.SetTargetVisible(ValueTable.GetInt(63991) != 0);
						PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(63995)] = ValueTable.GetInt(63999);
						step += ValueTable.GetInt(64003);
					}
					break;
				case 3:
					// Waits until both the loaded ammunition and the spare clips at the table's
					// indices are empty.
					if (LevelManager.Instance.Weapons.CurrentAmmunition[ValueTable.GetInt(64007)] == 0 && PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64011)] == 0)
					{
						PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64015)] = ValueTable.GetInt(64019);
						PlayerController.Instance.InventoryCounts[ValueTable.GetInt(64023)] = Data.Catalog.GetItemByName("Revolver").Price;
						LevelManager.Instance.Hud.SetStatText();
						elapsedTime = ValueTable.GetFloat(64027);
						step += ValueTable.GetInt(64031);
					}
					break;
				case 4:
					// Step 4 has no condition and runs on the first check after the wait.
					muzzleFlash.Play();
					PageNavigator.Instance.ZoomLevel = ColorPalette.HighlightWidth;
					LevelManager.Instance.Weapons.CurrentAmmunition[ValueTable.GetInt(64035)] = ValueTable.GetInt(64039);
					PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64043)] = ValueTable.GetInt(64047);
					SetPlayerInputEnabled(ValueTable.GetInt(64051) != 0);
					SetLevelSubsystemsEnabled(ValueTable.GetInt(64055) != 0);
					GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(64059));
					LevelManager.Instance.GuiManager.SetFlagOn();
					LevelManager.Instance.Hud.SetAmmoVisible(ValueTable.GetInt(64063) != 0);
					feedback.Enqueue("FireGrenadeText", Color.white, ValueTable.GetFloat(64067), ValueTable.GetInt(64071));
					step += ValueTable.GetInt(64075);
					break;
				case 5:
					if (PageNavigator.Instance.HasHistory)
					{
						// Selected is true only when the table value is zero; the same rule
						// applies to the second button.
						GameObject.Find(StringTable.Get(12473)).transform.FindChild(StringTable.Get(4619)).GetComponentInChildren<Button>().Selected = ValueTable.GetInt(64079) == 0;
						GameObject.Find(StringTable.Get(12458)).transform.FindChild(StringTable.Get(4619)).GetComponentInChildren<Button>().Selected = ValueTable.GetInt(64083) == 0;
						step += ValueTable.GetInt(64087);
					}
					break;
				case 6:
					// The clip count must be strictly greater than the threshold, so reaching it
					// exactly does not advance.
					if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64091)] > ValueTable.GetInt(64095))
					{
						feedback.Enqueue("GrenadeText0", Color.white, ValueTable.GetFloat(64099), ValueTable.GetInt(64103));
						step += ValueTable.GetInt(64107);
					}
					break;
				case 7:
					if ((int)LevelManager.Instance.Weapons.CurrentWeapon == ValueTable.GetInt(64111))
					{
						SetPlayerInputEnabled(ValueTable.GetInt(64115) != 0);
						SetLevelSubsystemsEnabled(ValueTable.GetInt(64119) != 0);
						GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(64123));
						CheckpointManager.Instance.SetMasterVolume(ValueTable.GetFloat(64127));
						Time.timeScale = ValueTable.GetFloat(64131);
						muzzleFlash.Pause();
						muzzleFlash.particleSystem.Clear();
						muzzleFlash.Stop();
						PageNavigator.Instance.ZoomLevel = ValueTable.GetFloat(64135);
						feedback.Hide();
						((TutorialManager)LevelManager.Instance).ShowStep(ValueTable.GetInt(64139));
						LevelManager.Instance.Hud.SetTargetVisible(ValueTable.GetInt(64143) != 0);
						PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64147)] = ValueTable.GetInt(64151);
						step += ValueTable.GetInt(64155);
					}
					break;
				case 8:
					if (LevelManager.Instance.Weapons.CurrentAmmunition[ValueTable.GetInt(64159)] == 0 && PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64163)] == 0)
					{
						// step is not advanced here, so this check repeats on each later call
						// until the state change takes effect.
						LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(64167));
					}
					break;
				}
			}
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			// Applied once as the step is left, so the next step starts from the scripted clip count.
			PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(64171)] = ValueTable.GetInt(64175);
		}
	}
}
