using Gameplay;

public partial class WeaponSelectorGUIController
{
    /// <summary>
    /// Brings the HUD in line with the weapon held and its ammunition, on opening and after a
    /// weapon is bought.
    /// </summary>
    private void ApplyCorrection()
    {
        LevelManager.Instance.Hud.SetWeaponIcon(LevelManager.Instance.Weapons.CurrentWeapon);
        LevelManager.Instance.Hud.UpdateAmmoText();
    }
}
