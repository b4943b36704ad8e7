/*
 * Defines five player ranks, numbered 0 through 4 in declared order.
 */
using UnityEngine;

public static partial class Constants
{
    public enum PlayerRanks
    {
        Survivor,
        Defender,
        Hunter,
        Veteran,
        Terminator
    }
}
