/*
 * Exposes one mutable default delay, read from ValueTable during type initialization.
 */
namespace Gameplay
{
    public static class DefaultSettings
    {
        public static float DefaultDelay = ValueTable.GetFloat(56082);
    }
}
