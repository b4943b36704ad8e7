namespace Gameplay {
    public sealed partial class PlayerController {
        /// <summary>
        /// Each upgrade level a weapon holds adds one more bonus step to its stock.
        /// </summary>
        private void ApplyUpgradeBonus() {
            for (int i = 0; i < ammoStock.Length && i < PlayerProfile.Upgrades.Length; i++) {
                ammoStock[i] += Percent(ammoStock[i], Defaults.BonusPercent) * PlayerProfile.Upgrades[i];
            }
        }

        /// <summary>
        /// Unlocked weapons get one more bonus step.
        /// </summary>
        private void ApplyWeaponBonus() {
            for (int i = 0; i < ammoStock.Length && i < unlockedWeapons.Length; i++) {
                if (unlockedWeapons[i])
                    ammoStock[i] += Percent(ammoStock[i], Defaults.BonusPercent);
            }
        }
    }
}
