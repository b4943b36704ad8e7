namespace Gameplay {
    /// <summary>
    /// Speed and delay step arrays, each sized from the table and filled from the next key.
    /// </summary>
    public static class RoundConfig {
        public static float[] SpeedSteps;

        public static float[] DelaySteps;

        static RoundConfig() {
            float[] speedSteps = new float[ValueTable.GetInt(56411)];
            ValueTable.Fill(speedSteps, 56415);
            SpeedSteps = speedSteps;

            float[] delaySteps = new float[ValueTable.GetInt(56436)];
            ValueTable.Fill(delaySteps, 56440);
            DelaySteps = delaySteps;
        }
    }
}
