using UnityEngine;
using Gameplay;

public partial class Armory
{
	/// <summary>
	/// Spends one explosion from the stock and sets the blast off; with none in stock nothing
	/// happens.
	/// </summary>
	public void TryUseExplosionPower()
	{
		if (PlayerController.Instance.ExplosionCounter > 0)
		{
			PlayerController.Instance.AddExplosions(-1);
			LevelManager.Instance.Hud.UpdateExplosionText();
			// Start leaves the object inactive, so it is activated before RestoreState.
			explosion.SetActive(true);
			explosion.GetComponent<Explosion>().RestoreState();
		}
	}

	/// <summary>
	/// Answer of an explosion bought with gems: the bought one is used at once; a refused
	/// purchase shows PurchaseItem's refusal.
	/// </summary>
	public void TryUseExplosionPower(Constants.ShopItemCategory pCategory, PurchaseResult pResult)
	{
		if (pResult == PurchaseResult.Success)
		{
			TryUseExplosionPower();
		}
		else
		{
			PurchaseItem(pCategory, pResult);
		}
	}

	/// <summary>
	/// Rebuilds the weapon slots and full magazines from the presets, as at level start, and
	/// selects the equipped weapon again.
	/// </summary>
	public void ResetWeapons()
	{
		LoadFireSettings();
		SelectWeapon(PlayerProfile.EquippedWeapon);
	}
}
