/*
 * Holds the player's progress as mutable static fields. The static constructor sets their starting
 * values from ValueTable, and it runs once, before any of them is first used.
 */
namespace Gameplay
{
    public static class PlayerProfile
    {
        public static int Coins;
        public static int Gems;
        public static int Lives;
        public static Constants.WeaponTypes EquippedWeapon;
        public static int[] Upgrades;
        public static int[] Achievements;
        public static Constants.PlayerRanks Rank;
        public static int Experience;
        public static uint SaveVersion;

        static PlayerProfile()
        {
            Coins = ValueTable.GetInt(56239);
            Gems = ValueTable.GetInt(56243);
            Lives = ValueTable.GetInt(56247);
            EquippedWeapon = (Constants.WeaponTypes)ValueTable.GetInt(56251);
            // Upgrades is sized and then filled from ValueTable, while Achievements is only sized,
            // so its entries start at zero.
            int[] upgrades = new int[ValueTable.GetInt(56255)];
            ValueTable.FillArray(upgrades, 56259);
            Upgrades = upgrades;
            Achievements = new int[ValueTable.GetInt(56284)];
            Rank = (Constants.PlayerRanks)ValueTable.GetInt(56288);
            Experience = ValueTable.GetInt(56292);
            // The int is cast to uint, so a negative stored value becomes a large version number.
            SaveVersion = (uint)ValueTable.GetInt(56296);
        }
    }
}
