/*
 * Holds ammo state arrays and indices whose sizes and starting values come from ValueTable; the
 * static constructor builds Reserve and Clips after the field initializers have already run.
 */
namespace Gameplay {
    public static class AmmoSnapshot {
        public static int[] Counts = new int[ValueTable.GetInt(56866)];
        public static int SelectedIndex = ValueTable.GetInt(56870);
        public static int[] Reserve;

        public static int[] Clips;

        public static int LastUsed = ValueTable.GetInt(56906);

        static AmmoSnapshot() {
            // Only the slots named by the table keys are set; every other slot stays 0.
            int[] reserve = new int[ValueTable.GetInt(56874)];
            reserve[ValueTable.GetInt(56878)] = ValueTable.GetInt(56882);
            Reserve = reserve;

            int[] clips = new int[ValueTable.GetInt(56886)];
            clips[ValueTable.GetInt(56890)] = ValueTable.GetInt(56894);
            clips[ValueTable.GetInt(56898)] = ValueTable.GetInt(56902);
            Clips = clips;
        }
    }
}
