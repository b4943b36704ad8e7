namespace Gameplay {
    /// <summary>
    /// Movement and physics tuning values, each read once on first use of the class.
    /// </summary>
    public static class GameTuning {
        /// <summary>
        /// Easy, Normal and Hard map to 0, 1 and 2, so they can index three-entry arrays.
        /// </summary>
        public enum Difficulty {
            Easy = 0,
            Normal = 1,
            Hard = 2,
        }

        public static float MinSpeed = ValueTable.GetFloat(56785);
        public static float MaxSpeed = ValueTable.GetFloat(56789);
        public static float Acceleration = ValueTable.GetFloat(56793);
        public static float TurnRate = ValueTable.GetFloat(56797);
        public static float BrakeRate = ValueTable.GetFloat(56801);
        public static float DriftFactor = ValueTable.GetFloat(56805);
        public static float GripLow = ValueTable.GetFloat(56809);
        public static float GripHigh = ValueTable.GetFloat(56813);
        public static float Friction = ValueTable.GetFloat(56817);
        public static float Mass = ValueTable.GetFloat(56821);
        public static float Bounce = ValueTable.GetFloat(56825);
        public static float Spring = ValueTable.GetFloat(56829);
        public static float Damper = ValueTable.GetFloat(56833);
        public static float Threshold = ValueTable.GetFloat(56837);
        public static float Weight = ValueTable.GetFloat(56841);
    }
}
