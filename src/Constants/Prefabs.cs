using UnityEngine;

public static partial class Constants
{
    public static class Prefabs
    {
        /// <summary>
        /// Prefix of the shot sound names; side and weapon type follow it.
        /// </summary>
        public const string Sfx = "Sfx";
    }
}
