using UnityEngine;

public static partial class Constants
{
    /// <summary>
    /// Ad placements named in the analytics events; the game-over page logs its own.
    /// </summary>
    public enum FlurryAdSpaces
    {
        GameOver
    }
}
