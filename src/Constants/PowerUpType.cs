using UnityEngine;

namespace Constants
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
        Token
    }
}
