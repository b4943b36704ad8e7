/*
 * One float and one int read from ValueTable at class initialization.
 */
namespace Gameplay {
    public static class LayerSettings {
        public static float UiCamera = ValueTable.GetFloat(56910);
        public static int SortOrder = ValueTable.GetInt(56914);
    }
}
