namespace Gameplay {
    /// <summary>
    /// Damage arrays and type codes read from ValueTable; each array length is read first, then
    /// Fill loads it from the following key.
    /// </summary>
    public static class DamageTable {
        public static int[] BaseDamage;
        public static int[] LevelBonus;
        public static int[] CriticalRange;
        /// <summary>
        /// Type codes are table-read ints, not an enum, so comparisons depend on the stored values.
        /// </summary>
        public static int TypeNormal = ValueTable.GetInt(56375);
        public static int TypePierce = ValueTable.GetInt(56379);
        public static int TypeBlast = ValueTable.GetInt(56383);
        public static float MinModifier = ValueTable.GetFloat(56387);
        public static float MaxModifier = ValueTable.GetFloat(56391);
        public static int TypeFire = ValueTable.GetInt(56395);
        public static int TypeIce = ValueTable.GetInt(56399);
        public static int TypeShock = ValueTable.GetInt(56403);
        public static float GlobalMultiplier = ValueTable.GetFloat(56407);

        static DamageTable() {
            int[] baseDamage = new int[ValueTable.GetInt(56300)];
            // Fill starts four keys after the length key, matching the layout used by the other
            // two arrays.
            ValueTable.Fill(baseDamage, 56304);
            BaseDamage = baseDamage;

            int[] levelBonus = new int[ValueTable.GetInt(56325)];
            ValueTable.Fill(levelBonus, 56329);
            LevelBonus = levelBonus;

            int[] criticalRange = new int[ValueTable.GetInt(56350)];
            ValueTable.Fill(criticalRange, 56354);
            CriticalRange = criticalRange;
        }
    }
}
