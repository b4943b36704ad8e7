/*
 * Speed, timing, spring and weighting values read from ValueTable when the class is first used,
 * plus a three-level Difficulty enum.
 */
namespace Gameplay {
    public static class GameTuning {
        /// <summary>
        /// Easy, Normal and Hard are 0, 1 and 2 in that order, so casts from int and comparisons
        /// such as less-than follow difficulty order.
        /// </summary>
        public enum Difficulty {
            Easy = 0,
            Normal = 1,
            Hard = 2,
        }

        public static float MinSpeed = ValueTable.GetFloat(56785);
        public static float MaxSpeed = ValueTable.GetFloat(56789);
        public static float Acceleration = ValueTable.GetFloat(56793);
        public static float ShockDelay = ValueTable.GetFloat(56797);
        public static float PaddleSyncWindow = ValueTable.GetFloat(56801);
        public static float TransitionDelay = ValueTable.GetFloat(56805);
        public static float HudTweenDuration = ValueTable.GetFloat(56809);
        public static float EndSequenceDelay = ValueTable.GetFloat(56813);
        public static float DropChanceBonus = ValueTable.GetFloat(56817);
        public static float ScoreAllowance = ValueTable.GetFloat(56821);
        public static float TimeMultiplier = ValueTable.GetFloat(56825);
        /// <summary>
        /// Spring through Weight read five consecutive keys, four apart, from 56829 to 56841.
        /// </summary>
        public static float Spring = ValueTable.GetFloat(56829);
        public static float Damper = ValueTable.GetFloat(56833);
        public static float Threshold = ValueTable.GetFloat(56837);
        public static float Weight = ValueTable.GetFloat(56841);
    }
}
