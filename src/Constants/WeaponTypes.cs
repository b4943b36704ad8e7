using UnityEngine;

public static partial class Constants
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

        // Other names the code gives the same weapons. The five SELECT_WEAPON buttons go
        // NORMAL..CONVECTRON, the saved weapons BASIC_BLASTER..TESLA_CANNON follow the ammo slots
        // 1 to 5, the SMG (Sniper) is the clipless fallback, and a Laser shot is the GoldenGun's.
        SMG = Pistol,
        Sniper = Pistol,
        NORMAL = Pistol,
        Primary = Pistol,
        PrimaryPaid = Pistol,
        MULTI = ShotGun,
        Secondary = ShotGun,
        BASIC_BLASTER = ShotGun,
        SPREAD = MachineGun,
        ADVANCED_BLASTER = MachineGun,
        HEATSEAKER = FlameThrower,
        ROCKET_LAUNCHER = FlameThrower,
        CONVECTRON = GoldenGun,
        LASER = GoldenGun,
        Rifle = GoldenGun,
        MINE_LAUNCHER = GoldenGun,
        TESLA_CANNON = Turret,
        // No weapon: the kind EnemyInfo.type names for a dog, which no enemy here is.
        DOG = 7,
    }
}
