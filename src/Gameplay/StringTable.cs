namespace Gameplay {
    /// <summary>
    /// The game's hidden strings. Each key gives an opaque token made of the key's digits, so every
    /// use of one key meets the same string; no text is decoded here.
    /// </summary>
    public static class StringTable {
        public static string Get(int key) {
            return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetString(int key) {
            return Get(key);
        }
    }
}
