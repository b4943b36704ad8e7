using UnityEngine;
using Gameplay;

/// <summary>
/// The player's health, shield and lives. A hit takes the shield first, then health; at zero
/// health a life is spent, and with none left the level GUI offers the defibrillator or ends the
/// run.
/// </summary>
public class PlayerLife : MonoBehaviour
{
	public int MaxHealth = 100;
	public int CurrentHealth = 100;
	public float InitShieldPoints = 25f;
	public float CurrentShield = 25f;
	/// <summary>
	/// Lives left in the run, and how many a revive card tops them up to.
	/// </summary>
	public int Lives = 3;
	public int NumReviveLives = 3;
	/// <summary>
	/// Revives the defibrillator can still give, and how many were given.
	/// </summary>
	public uint Defibrillators = 3;
	public uint DefibrillatorsUsed;
	/// <summary>
	/// Set at the first death of a round; the results screen reads and clears it.
	/// </summary>
	public bool IsDead;
	public int Wave;
	public int Kills;

	private bool m_isBurning;
	private uint m_healthCheck;

	public bool IsBurning
	{
		get { return m_isBurning; }
	}

	public bool HasHealth
	{
		get { return CurrentHealth > 0; }
	}

	public bool HasShield
	{
		get { return CurrentShield > 0f; }
	}

	public int HealthPercent
	{
		get { return CurrentHealth * 100 / MaxHealth; }
	}

	public uint ArcadeLife
	{
		get { return (uint)Mathf.Max(Lives, 0); }
	}

	/// <summary>
	/// Health as the save keeps it.
	/// </summary>
	public uint Seed
	{
		get { return (uint)CurrentHealth; }
	}

	public uint Health
	{
		set { CurrentHealth = Mathf.Min((int)value, MaxHealth); }
	}

	/// <summary>
	/// Companion of the saved health, written by a restore.
	/// </summary>
	public uint HealthCheck
	{
		set { m_healthCheck = value; }
	}

	/// <summary>
	/// Hits on a player already down are ignored until a revive.
	/// </summary>
	public void TakeDamage(int pDamage, InjureType pInjureType)
	{
		if (CurrentHealth <= 0)
		{
			return;
		}

		m_isBurning = pInjureType == InjureType.Fire;
		float lShieldPart = Mathf.Min(CurrentShield, (float)pDamage);
		CurrentShield -= lShieldPart;
		CurrentHealth = Mathf.Max(CurrentHealth - (pDamage - (int)lShieldPart), 0);

		if (CurrentHealth == 0)
		{
			Die();
		}
		// The health and shield pointers follow every hit.
		LevelManager.Instance.Hud.UpdateGaugeRotations();
	}

	private void Die()
	{
		IsDead = true;
		m_isBurning = false;
		Lives = Mathf.Max(Lives - 1, 0);

		if (Lives > 0)
		{
			HealUp();
		}
		else
		{
			// The world stops while the defibrillator or the game over is shown.
			Time.timeScale = 0f;
			LevelManager.Instance.GuiManager.ShowOutOfLives();
		}
	}

	/// <summary>
	/// The defibrillator's shock gives back one life with the energy it reached as health.
	/// </summary>
	public void Revive(int pEnergy)
	{
		CurrentHealth = Mathf.Clamp(pEnergy, 1, MaxHealth);
		Lives = Mathf.Max(Lives, 1);
		LevelManager.Instance.Hud.UpdateGaugeRotations();
	}

	public void UpdateNumLives(int pAmount)
	{
		Lives += pAmount;
	}

	public void HealUp()
	{
		CurrentHealth = MaxHealth;
		CurrentShield = InitShieldPoints;
		LevelManager.Instance.Hud.UpdateGaugeRotations();
	}

	/// <summary>
	/// Spends a medikit from the stock on a hurt player.
	/// </summary>
	public void TryUseMedikit()
	{
		if (PlayerController.Instance.MediKitCounter > 0 && CurrentHealth > 0 && CurrentHealth < MaxHealth)
		{
			PlayerController.Instance.AddMediKits(-1);
			CurrentHealth = MaxHealth;
			LevelManager.Instance.Hud.UpdateMediKitText();
			LevelManager.Instance.Hud.UpdateGaugeRotations();
		}
	}

	/// <summary>
	/// Answer of a medikit bought with gems: the bought one is used at once.
	/// </summary>
	public void TryUseMedikit(Constants.ShopItemCategory pCategory, PurchaseResult pResult)
	{
		if (pResult == PurchaseResult.Success)
		{
			TryUseMedikit();
		}
	}
}
