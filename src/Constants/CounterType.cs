using UnityEngine;

public static partial class Constants
{
    /// <summary>
    /// How an objective's counter moves, numbered as Progress.ProgressMode: Up counts up by each
    /// step (Accumulate).
    /// </summary>
    public enum CounterType
    {
        None,
        Up
    }
}
