/*
 * Builds the quality and toggle label arrays by placing StringTable strings at indices read from
 * ValueTable.
 */
namespace Gameplay {
    public static class OptionLabels {
        public static string[] QualityNames;

        public static string[] ToggleNames;

        static OptionLabels() {
            // Three labels go into each array. Any slot that no index key names stays null, and an
            // index at or beyond the length read makes initialization throw.
            string[] quality = new string[ValueTable.GetInt(56938)];
            quality[ValueTable.GetInt(56942)] = StringTable.Get(1741);
            quality[ValueTable.GetInt(56946)] = StringTable.Get(1797);
            quality[ValueTable.GetInt(56950)] = StringTable.Get(1980);
            QualityNames = quality;

            string[] toggles = new string[ValueTable.GetInt(56954)];
            toggles[ValueTable.GetInt(56958)] = StringTable.Get(13691);
            toggles[ValueTable.GetInt(56962)] = StringTable.Get(13702);
            toggles[ValueTable.GetInt(56966)] = StringTable.Get(13713);
            ToggleNames = toggles;
        }
    }
}
