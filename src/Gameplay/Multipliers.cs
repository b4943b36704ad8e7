/*
 * Speed, damage and range come from ValueTable; BaseOffset has no initializer and starts at 0.
 */
namespace Gameplay {
    public static class Multipliers {
        public static float BaseOffset;
        public static float Speed = ValueTable.GetFloat(56461);
        public static float Damage = ValueTable.GetFloat(56465);
        public static float Range = ValueTable.GetFloat(56469);
    }
}
