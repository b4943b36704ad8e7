namespace Gameplay {
    /// <summary>
    /// Score and star-time arrays by rank, each sized from the table and filled from the next key.
    /// </summary>
    public static class RoundConfig {
        public static float[] Scores;

        public static float[] StarTimes;

        static RoundConfig() {
            float[] scores = new float[ValueTable.GetInt(56411)];
            ValueTable.Fill(scores, 56415);
            Scores = scores;

            float[] starTimes = new float[ValueTable.GetInt(56436)];
            ValueTable.Fill(starTimes, 56440);
            StarTimes = starTimes;
        }
    }
}
