namespace Gameplay {
    /// <summary>
    /// Enemy distances and times that have no entry in the value table.
    /// </summary>
    public static partial class Defaults {
        /// <summary>
        /// Seconds a jumper aims before it shoots.
        /// </summary>
        public static float AimWaitTime = 1.5f;
        /// <summary>
        /// Seconds a jumper's jump takes to slide it to its landing point.
        /// </summary>
        public static float JumperJumpDestiny = 0.5f;
        /// <summary>
        /// A runner explodes on the player from this distance.
        /// </summary>
        public static float MaxExplosionDistance = 1.5f;
        public static float RunnerMaxDistance = 1.5f;
        /// <summary>
        /// Attack and detection distance of the third zombie.
        /// </summary>
        public static float gridSize = 1f;
        /// <summary>
        /// Degrees around 0 and 180 in which the fourth zombie stops closer to the player, and by
        /// how much closer.
        /// </summary>
        public static float ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER_ANGLE = 15f;
        public static float ADDITIONAL_OFFSET_DISTANCE_TO_PLAYER = 0.25f;
    }
}
