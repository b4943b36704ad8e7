namespace Gameplay {
    /// <summary>
    /// Score and star-time arrays by rank, each sized from the table and filled from the next key.
    /// </summary>
    public static class RoundConfig {
        public static float[] Scores;

        public static float[] StarTimes;

        static RoundConfig() {
            float[] speedSteps = new float[ValueTable.GetInt(56411)];
            ValueTable.Fill(speedSteps, 56415);
            Scores = speedSteps;

            float[] delaySteps = new float[ValueTable.GetInt(56436)];
            ValueTable.Fill(delaySteps, 56440);
            StarTimes = delaySteps;
        }
    }
}
