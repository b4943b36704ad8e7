using UnityEngine;

public static partial class Constants
{
    public enum PowerUpType
    {
        /// <summary>
        /// None is 0, the default for an unset field, so it stands for no pickup.
        /// </summary>
        None,
        Bomb,
        Health,
        MachineGun,
        ShotGun,
        FlameThrower,
        RandomClip,
        AddMedikit,
        Token,

        // Other names the code gives the same drops: the bombs forced in slowed time, the tutorial's
        // ammo clip and a score drop that pays in gems.
        Nuke = Bomb,
        BOMBXTIME = Bomb,
        GRENADE_2 = Bomb,
        AMMO = RandomClip,
        SCORE = Token
    }
}
