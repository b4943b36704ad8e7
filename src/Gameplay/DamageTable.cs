/*
 * Loads damage, bonus-page and reward arrays plus score factors and weights from ValueTable when
 * the class is first touched. Field initializers run first. The static constructor then sizes each
 * array from one key and passes it to ValueTable.Fill with a second key.
 */
namespace Gameplay {
    public static class DamageTable {
        public static int[] BaseDamage;
        public static int[] BonusPageWeights;
        public static int[] KillRewards;
        /// <summary>
        /// Score factors and weights of the round results, read from the table.
        /// </summary>
        public static int ProgressScoreFactor = ValueTable.GetInt(56375);
        public static int EfficiencyScoreFactor = ValueTable.GetInt(56379);
        public static int BonusProgressFactor = ValueTable.GetInt(56383);
        public static float SampleWeight = ValueTable.GetFloat(56387);
        public static float FrameWeight = ValueTable.GetFloat(56391);
        public static int BonusEfficiencyFactor = ValueTable.GetInt(56395);
        public static int PenaltyProgressFactor = ValueTable.GetInt(56399);
        public static int PenaltyEfficiencyFactor = ValueTable.GetInt(56403);
        public static float OvertimeLimit = ValueTable.GetFloat(56407);

        static DamageTable() {
            // Each array's length key is followed four keys later by the key given to Fill, for
            // example 56300 and then 56304.
            int[] baseDamage = new int[ValueTable.GetInt(56300)];
            ValueTable.Fill(baseDamage, 56304);
            BaseDamage = baseDamage;

            int[] bonusPageWeights = new int[ValueTable.GetInt(56325)];
            ValueTable.Fill(bonusPageWeights, 56329);
            BonusPageWeights = bonusPageWeights;

            int[] killRewards = new int[ValueTable.GetInt(56350)];
            ValueTable.Fill(killRewards, 56354);
            KillRewards = killRewards;
        }
    }
}
