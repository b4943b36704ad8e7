/*
 * Static highlight width and RGBA color, each component read from ValueTable once when the class
 * initializes.
 */
using UnityEngine;

namespace Gameplay {
    public static class ColorPalette {
        public static float HighlightWidth = ValueTable.GetFloat(56918);
        public static Color Highlight = new Color(ValueTable.GetFloat(56922), ValueTable.GetFloat(56926), ValueTable.GetFloat(56930), ValueTable.GetFloat(56934));
    }
}
