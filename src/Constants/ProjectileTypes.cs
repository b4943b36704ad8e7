/*
 * Defines two projectile kinds, with Bullet as 0 and Flame as 1.
 */
using UnityEngine;

public static partial class Constants
{
    public enum ProjectileTypes
    {
        Bullet,
        Flame
    }
}
