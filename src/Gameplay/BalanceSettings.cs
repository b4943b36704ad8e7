/*
 * Holds gameplay tuning numbers as mutable static fields, each read from ValueTable during type
 * initialization. The nested ShotStats and MissileStats classes are separate types, so they are
 * initialized on their own.
 */
namespace Gameplay
{
    public static class BalanceSettings
    {
        public static float PrimaryDamage = ValueTable.GetFloat(56179);
        public static float SecondaryDamage = ValueTable.GetFloat(56183);
        public static float ReloadTime = ValueTable.GetFloat(56187);

        public static class ShotStats
        {
            public static float ShotSpeed = ValueTable.GetFloat(56191);
            public static int ShotCount = ValueTable.GetInt(56195);
            public static int ShotPriority = ValueTable.GetInt(56199);
        }

        public static class MissileStats
        {
            public static float MissileSpeed = ValueTable.GetFloat(56203);
            public static float MissileRange = ValueTable.GetFloat(56207);
            public static float MissileCooldown = ValueTable.GetFloat(56211);
            public static int MissileBurstCount = ValueTable.GetInt(56215);
        }

        /// <summary>
        /// The explicit values 0 and 1 fix the integer each direction converts to and from.
        /// </summary>
        public enum FireOrientation
        {
            Clockwise = 0,
            CounterClockwise = 1,
        }
    }
}
