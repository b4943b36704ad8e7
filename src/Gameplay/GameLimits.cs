/*
 * Range, distance, timing, weight and per-item cap values read from ValueTable once at class
 * initialization.
 */
namespace Gameplay {
    public static class GameLimits {
        /// <summary>
        /// MinFactor, MaxFactor, RetryCount and ViewAngle have no initializer, so they hold 0 until
        /// other code assigns them.
        /// </summary>
        public static float MinFactor;
        public static float MaxFactor;
        public static int RetryCount;
        public static float ViewAngle;
        /// <summary>
        /// Each initializer reads its own fixed key, four above the previous field's, from 56473 to
        /// 56533, so reordering fields does not change which value a field gets.
        /// </summary>
        public static float FarDistance = ValueTable.GetFloat(56473);
        public static float NearDistance = ValueTable.GetFloat(56477);
        public static float StepInterval = ValueTable.GetFloat(56481);
        public static float CullDistance = ValueTable.GetFloat(56485);
        public static float TimeFactor = ValueTable.GetFloat(56489);
        public static int MaxCountSmall = ValueTable.GetInt(56493);
        public static int MaxCountLarge = ValueTable.GetInt(56497);
        public static float Damping = ValueTable.GetFloat(56501);
        public static float PrimaryWeight = ValueTable.GetFloat(56505);
        public static float SecondaryWeight = ValueTable.GetFloat(56509);
        public static float TertiaryWeight = ValueTable.GetFloat(56513);
        /// <summary>
        /// The five caps are read independently; nothing here checks how they relate.
        /// </summary>
        public static int MaxMediKits = ValueTable.GetInt(56517);
        public static int MaxClipsSlot1 = ValueTable.GetInt(56521);
        public static int MaxClipsSlot2 = ValueTable.GetInt(56525);
        public static int MaxClipsSlot3 = ValueTable.GetInt(56529);
        public static int MaxExplosions = ValueTable.GetInt(56533);
    }
}
