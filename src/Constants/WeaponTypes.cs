using UnityEngine;

namespace Constants
{
    /// <summary>
    /// Values follow declared order, Pistol 0 to CloseQuarterCombat 6; reorder with care.
    /// </summary>
    public enum WeaponTypes
    {
        Pistol,
        ShotGun,
        MachineGun,
        FlameThrower,
        GoldenGun,
        Turret,
        CloseQuarterCombat,
    }
}
