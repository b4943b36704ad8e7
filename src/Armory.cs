/*
 * Manages the player's weapons during a level: fire settings and loaded rounds for each weapon,
 * weapon switching with HUD updates, reloading, and the particle effects for flares, flames and a
 * purchasable explosion. Awake finds the explosion object and builds the settings and ammo arrays
 * from PlayerController's weapon presets. Start then wires up the ShotGun and Sniper particle
 * systems and their PlayerShoots, hides the explosion, and selects the equipped weapon, which
 * needs the arrays from Awake. Ammo changes go through AddAmmunition, which clamps the count and
 * calls Reload when the current weapon runs dry. Explosion purchases go through the catalog, whose
 * callback re-enters PurchaseItem.
 */
using UnityEngine;
using Gameplay;

public partial class Armory : MonoBehaviour {
	
	//explosion
	GameObject explosion;

	public float ReloadDelay;
	public float SpreadRadius;
	public float RecoilForce;
	public float ShotInterval;
	
	public int BurstCount;
	public int MagazineSize;

	public float ZoomLevel;
	
	/// <summary>
	/// One entry per weapon preset, indexed by the weapon enum value; each entry's burstCount is
	/// the capacity that ammo is clamped to.
	/// </summary>
	FireSettings[] fireSettings;
	
	/// <summary>
	/// Loaded rounds per slot, kept between 0 and that slot's burstCount by AddAmmunition.
	/// </summary>
	int[] currentAmmunition;

	/// <summary>
	/// Indexed by weapon enum value, but only the ShotGun and Sniper slots are filled (in Start);
	/// other entries stay null.
	/// </summary>
	ParticleSystem [] particlesArsenal = new ParticleSystem[13];
	ParticleSystem [] particlesWeapons = new ParticleSystem[17];
	PlayerShoots [] playerShoots = new PlayerShoots[6];
	
	/// <summary>
	/// Assigning the field directly skips the property setter, so the HUD reflects no weapon until
	/// SelectWeapon runs in Start.
	/// </summary>
	Constants.WeaponTypes currentWeaponType = Constants.WeaponTypes.Sniper;
	
	public Constants.WeaponTypes CurrentWeapon
	{
		get
		{
			return currentWeaponType;
		}
		set
		{
			currentWeaponType = value;
			LevelManager.Instance.Hud.SetWeaponIcon(CurrentWeapon);
			// The ring gets the loaded fraction; the float cast keeps 4 of 8 rounds at 0.5 instead
			// of integer 0.
			LevelManager.Instance.Hud.RotateReloadRing(((float)CurrentAmmunition[(int)CurrentWeapon]) / fireSettings[(int)CurrentWeapon].burstCount);
			LevelManager.Instance.Hud.UpdateAmmoText();
		}
	}
	
	public int [] CurrentAmmunition
	{
		get
		{
			return currentAmmunition;
		}
		private set
		{
			currentAmmunition = value;
		}
	}
	
	public FireSettings[] WeaponSlots
	{
		get
		{
			return fireSettings;
		}
	}
	
	void Awake () 
	{
		explosion = GameObject.Find("Explosion");
		
		// This runs in Awake so fireSettings and the ammo array exist before Start, where
		// SelectWeapon reads them through CurrentWeapon.
		LoadFireSettings ();	
	}
	
	void Start () 
	{
		particlesArsenal [(int)Constants.WeaponTypes.ShotGun] = transform.FindChild("ArsenalParticlesShotgun").FindChild("Flare").GetComponent<ParticleSystem> ();
		particlesArsenal [(int)Constants.WeaponTypes.Sniper] = transform.FindChild("ArsenalParticlesSniper").FindChild("Flare").GetComponent<ParticleSystem> ();
		particlesWeapons [(int)Constants.WeaponTypes.ShotGun] = transform.FindChild ("ArsenalWithoutParticles/Particles/FlareShotgun").GetComponent<ParticleSystem> ();
		particlesWeapons [(int)Constants.WeaponTypes.Sniper] = transform.FindChild ("ArsenalWithoutParticles/Particles/FlareSniper").GetComponent<ParticleSystem> ();
		playerShoots [(int)Constants.WeaponTypes.ShotGun] = particlesArsenal[(int)Constants.WeaponTypes.ShotGun].transform.parent.GetComponent<PlayerShoots>();
		playerShoots [(int)Constants.WeaponTypes.Sniper] = particlesArsenal[(int)Constants.WeaponTypes.Sniper].transform.parent.GetComponent<PlayerShoots>();
		StopExplosionEffects ();
		SelectWeapon (PlayerProfile.EquippedWeapon);
	}
	
	/// <summary>
	/// Returns true when a refill happened or the SMG was reselected, and false when the weapon had
	/// no clips and was swapped to the SMG.
	/// </summary>
	bool Reload ()
	{
		bool b = false;
		// The SMG takes no clips; running it dry calls ApplyWeaponSwitch and reselects it, which
		// refreshes the HUD.
		if(CurrentWeapon == Constants.WeaponTypes.SMG)
		{
			LevelManager.Instance.ApplyWeaponSwitch (true);
			SelectWeapon(Constants.WeaponTypes.SMG);
			b = true;
		}
		else if(PlayerController.Instance.CurrentAmmoClips[(int)CurrentWeapon] == 0)
		{
			LevelManager.Instance.GuiManager.EnqueueFeedbackMessage ("No Ammo Clips", Color.red, 3);
			SelectWeapon (Constants.WeaponTypes.SMG);
		}
		else
		{
			b = true;
			// ReduceAmmunition passes -1 unchanged to PlayerController.AddAmmo; the following call
			// then raises the loaded count from 0 to the full burstCount.
			ReduceAmmunition(CurrentWeapon, -1);
			AddAmmunition(CurrentWeapon, fireSettings[(int)CurrentWeapon].burstCount);
		}
		return b;
	}
	
	public void SelectWeapon(Constants.WeaponTypes n)
	{
		// Spin is reset on both PlayerShoots whatever weapon is chosen, so these must be wired
		// (Start) before any call.
		playerShoots [(int)Constants.WeaponTypes.ShotGun].ResetSpin ();
		playerShoots [(int)Constants.WeaponTypes.Sniper].ResetSpin();
		CurrentWeapon = n;
	}
	
	public bool AddAmmunition(Constants.WeaponTypes type, int n)
	{
		bool b = false;
		// The sum is clamped to [0, burstCount]: with burstCount 10 and 2 loaded, +15 gives 10 and
		// -5 gives 0.
		CurrentAmmunition [(int)type] = Mathf.Min(Mathf.Max(CurrentAmmunition [(int)type] + n, 0), fireSettings [(int)type].burstCount);
		if(type == CurrentWeapon)
		{
			// Running empty on the current weapon triggers Reload, which reloads from a clip or
			// falls back to the SMG. Reload can call back into here, but its refill is a positive
			// amount and does not reach zero again.
			if(CurrentAmmunition [(int)CurrentWeapon] == 0)
				b = Reload();
			else
				LevelManager.Instance.Hud.RotateReloadRing(((float)CurrentAmmunition[(int)CurrentWeapon]) / fireSettings[(int)CurrentWeapon].burstCount);
		}
		// False unless the current weapon hit zero and Reload reported success; changes to other
		// weapons never touch the HUD.
		return b;
	}

	/// <summary>
	/// Argument-free entry point that starts the grenade launcher purchase flow.
	/// </summary>
	public void PurchaseItem()
	{
		PurchaseItem(Constants.ShopItemCategory.GrenadeLauncher, PurchaseResult.Success);
	}

	public void PurchaseItem(Constants.ShopItemCategory category, PurchaseResult type)
	{
		// The shop item is looked up by a name from the string table and is used for price and
		// currency on every branch.
		ShopItem item = Data.Catalog.GetItemByName(StringTable.Get(8025));
		if(type == PurchaseResult.Success)
		{
			if(category == Constants.ShopItemCategory.GrenadeLauncher)
			{
				// Passes this method as the purchase callback, so the result arrives back here
				// with a category and outcome.
				Data.Catalog.Purchase(item.ID, Merchant.Default, new Data.PurchaseCallback(PurchaseItem));
			}
			else
			{
				if(category == Constants.ShopItemCategory.GrenadeMagazine)
				{
					LevelManager.Instance.GuiManager.ShowFeedbackMessage(string.Format(Localizer2.Instance.GetLocalizedString("PurchaseSpent"),
						-item.Price, Data.Catalog.CurrencyNames[(int)item.Currency]));
				}
				// The object is reactivated before RestoreState and the HUD sync, reversing the
				// SetActive(false) done in StopExplosionEffects.
				explosion.SetActive (true);
				explosion.GetComponent<Explosion> ().RestoreState ();
				LevelManager.Instance.Hud.SyncExplosionPanelState ();
				PlayerController.Instance.AddExplosions (1);
				LevelManager.Instance.Hud.UpdateExplosionText ();
				LevelManager.Instance.Hud.SetStatText ();
				AnalyticsManager.Instance.Tracker.Data.ExplosionsBought += 1;
				GameData.Instance.AwardFlag (ObjectiveFlag.BuyExplosion, 1u);
			}
		} else
			LevelManager.Instance.GuiManager.EnqueueFeedbackMessage ("Not enough " + Data.Catalog.CurrencyNames[(int)item.Currency] + "s",
				Color.red, 3);
	}

	/// <summary>
	/// n is added as given, so callers pass a negative value to reduce; only the current weapon
	/// refreshes the ammo text.
	/// </summary>
	public void ReduceAmmunition(Constants.WeaponTypes type, int n)
	{
		PlayerController.Instance.AddAmmo (type, n);
		if(type == CurrentWeapon)
			LevelManager.Instance.Hud.UpdateAmmoText();
	}

	/// <summary>
	/// Adds n explosions to the player's count and refreshes their HUD text.
	/// </summary>
	public void ApplyAmmoBonus(int n)
	{
		PlayerController.Instance.AddExplosions (n);
		LevelManager.Instance.Hud.UpdateExplosionText();
	}

	public void UpdateEffectSizes()
	{
		int remainingAmmo = PlayerController.Instance.GetNamedCounter("GrenadeAmmoRemaining");
		int ammoPerGrenade = Data.Catalog.GetCapacity("GrenadeAmmoRemaining");
		// Sizes grow with r = remaining / capacity: with 3 of 6, r = 0.5, giving start size 1.625,
		// child 1 size 2.75, child 2 max size 3.5 and radius 8.8. The float division yields
		// Infinity or NaN rather than throwing if capacity is 0.
		explosion.GetComponent<ParticleSystem>().startSize = 0.65f*(2 + (float)remainingAmmo/(float)(ammoPerGrenade*1));
		explosion.transform.GetChild(1).GetComponent<ParticleSystem>().startSize = 0.5f*(5 + (float)remainingAmmo/(float)(ammoPerGrenade*1));
		explosion.transform.GetChild(2).GetComponent<ParticleSystemRenderer>().maxParticleSize = 3 + (float)remainingAmmo/(float)(ammoPerGrenade*1);
		explosion.GetComponent<Explosion> ().Radius = 1.6f*(5 + (float)remainingAmmo/(float)(ammoPerGrenade*1));
	}

	public void SetExplosionEnabled(bool status)
	{
		// Play runs only when no particles are alive, so an effect already showing is not
		// restarted.
		if(status)
		{
			explosion.transform.particleSystem.renderer.enabled = true;
			explosion.transform.GetChild(0).particleSystem.renderer.enabled = true;
			if(explosion.transform.particleSystem.particleCount == 0)
			{
				explosion.transform.particleSystem.Play();
				explosion.transform.GetChild(0).particleSystem.Play();
			}
		}
		else if(explosion.transform.particleSystem.particleCount > 0)
		{
			// Hiding happens only while particles exist; with none alive the renderers stay as
			// they were.
			explosion.transform.particleSystem.Pause();
			explosion.transform.particleSystem.renderer.enabled = false;
			explosion.transform.GetChild(0).particleSystem.Pause();
			explosion.transform.GetChild(0).particleSystem.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Stop plus Clear removes live particles at once, then the object is deactivated until a
	/// purchase reactivates it.
	/// </summary>
	public void StopExplosionEffects()
	{
		explosion.transform.particleSystem.Stop ();
		explosion.transform.particleSystem.Clear ();
		explosion.transform.GetChild(0).particleSystem.Stop ();
		explosion.transform.GetChild(0).particleSystem.Clear ();
		explosion.SetActive (false);
	}
	
	public void SetMuzzleFlashEnabled(bool status)
	{
		if(status)
		{
			particlesArsenal [(int)Constants.WeaponTypes.ShotGun].renderer.enabled = true;
			particlesArsenal [(int)Constants.WeaponTypes.Sniper].renderer.enabled = true;
			// Starting either flare plays the other too (Play resumes a paused one), so both play
			// together.
			if(particlesArsenal [(int)Constants.WeaponTypes.ShotGun].particleCount == 0)
			{
				particlesArsenal [(int)Constants.WeaponTypes.ShotGun].Play ();
				particlesArsenal [(int)Constants.WeaponTypes.Sniper].Play ();
			}
			if(particlesArsenal [(int)Constants.WeaponTypes.Sniper].particleCount == 0)
			{
				particlesArsenal [(int)Constants.WeaponTypes.Sniper].Play ();
				particlesArsenal [(int)Constants.WeaponTypes.ShotGun].Play ();
			}
		}
		else
		{
			// Each flare is paused and hidden on its own, depending on its own particle count.
			if(particlesArsenal [(int)Constants.WeaponTypes.ShotGun].particleCount > 0)
			{
				particlesArsenal [(int)Constants.WeaponTypes.ShotGun].Pause ();
				particlesArsenal [(int)Constants.WeaponTypes.ShotGun].renderer.enabled = false;
			}
			if(particlesArsenal [(int)Constants.WeaponTypes.Sniper].particleCount > 0)
			{
				particlesArsenal [(int)Constants.WeaponTypes.Sniper].Pause ();
				particlesArsenal [(int)Constants.WeaponTypes.Sniper].renderer.enabled = false;
			}
		}
	}
	
	public void StopMuzzleEffects()
	{
		particlesArsenal [(int)Constants.WeaponTypes.ShotGun].Stop ();
		particlesArsenal [(int)Constants.WeaponTypes.ShotGun].Clear ();
		particlesArsenal [(int)Constants.WeaponTypes.Sniper].Stop ();
		particlesArsenal [(int)Constants.WeaponTypes.Sniper].Clear ();
	}

	public void SetFlameEnabled(bool status)
	{
		if(status)
		{
			particlesWeapons [(int)Constants.WeaponTypes.ShotGun].renderer.enabled = true;
			particlesWeapons [(int)Constants.WeaponTypes.Sniper].renderer.enabled = true;
			// Unlike the muzzle flares, each flame starts independently of the other.
			if(particlesWeapons [(int)Constants.WeaponTypes.ShotGun].particleCount == 0)
			{
				particlesWeapons [(int)Constants.WeaponTypes.ShotGun].Play ();
			}
			if(particlesWeapons [(int)Constants.WeaponTypes.Sniper].particleCount == 0)
			{
				particlesWeapons [(int)Constants.WeaponTypes.Sniper].Play ();
			}
		}
		else
		{
			if(particlesWeapons [(int)Constants.WeaponTypes.ShotGun].particleCount > 0)
			{
				particlesWeapons [(int)Constants.WeaponTypes.ShotGun].Pause ();
				particlesWeapons [(int)Constants.WeaponTypes.ShotGun].renderer.enabled = false;
			}
			if(particlesWeapons [(int)Constants.WeaponTypes.Sniper].particleCount > 0)
			{
				particlesWeapons [(int)Constants.WeaponTypes.Sniper].Pause ();
				particlesWeapons [(int)Constants.WeaponTypes.Sniper].renderer.enabled = false;
			}
		}
	}

	public void StopFlameEffects()
	{
		particlesWeapons [(int)Constants.WeaponTypes.ShotGun].Stop ();
		particlesWeapons [(int)Constants.WeaponTypes.ShotGun].Clear ();
		// The first child of each flame holds a further particle system that is stopped and
		// cleared as well.
		particlesWeapons [(int)Constants.WeaponTypes.ShotGun].transform.GetChild(0).particleSystem.Stop();
		particlesWeapons [(int)Constants.WeaponTypes.ShotGun].transform.GetChild(0).particleSystem.Clear();
		particlesWeapons [(int)Constants.WeaponTypes.Sniper].Stop ();
		particlesWeapons [(int)Constants.WeaponTypes.Sniper].Clear ();
		particlesWeapons [(int)Constants.WeaponTypes.Sniper].transform.GetChild(0).particleSystem.Stop();
		particlesWeapons [(int)Constants.WeaponTypes.Sniper].transform.GetChild(0).particleSystem.Clear();
	}
	
	private void LoadFireSettings()
	{
		fireSettings = new FireSettings[PlayerController.Instance.WeaponPresets.Length];

		for(int i = 0; i < fireSettings.Length; i++)
			fireSettings[i] = PlayerController.Instance.WeaponPresets[i].Levels [PlayerController.Instance.GetNamedCounter(PlayerController.Instance.WeaponPresets[i].WeaponType.ToString())];

		// Every slot starts full at its burstCount.
		CurrentAmmunition = new int [fireSettings.Length];
		for(int i = 0; i < CurrentAmmunition.Length; i++)
			CurrentAmmunition[i] = fireSettings[i].burstCount;
		// The magazine slot, indexed by a shop category value, starts at 6 whatever its
		// burstCount; the next AddAmmunition on it clamps it again.
		CurrentAmmunition[(int)Constants.ShopItemCategory.GrenadeMagazine] = 6;
		
		// Explosion sizes depend on the remaining grenade ammo, so they are set here before any
		// explosion is shown.
		UpdateEffectSizes ();
	}
}
