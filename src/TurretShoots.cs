/*
 * Tracks a turret's limited ammo on top of WeaponBase firing. OnEnable reads the turret level from
 * a named player counter and loads remainingShots from that level's burstCount. Each successful
 * SpawnBullet spends shots and plays both shoot animations, and reaching zero asks the parent
 * Turret to recycle.
 */
using UnityEngine;
using Gameplay;

public class TurretShoots : WeaponBase
{
    #region Private Data
    private int remainingShots;
    #endregion

    #region Private TK2D GFX Data
    private tk2dAnimatedSprite shootSprite;
    private tk2dAnimatedSprite sprite;

    #endregion


    #region Public Data
    /// <summary>
    /// The setter is private, so Level changes only in OnEnable.
    /// </summary>
    public int Level { private set; get; }

    public int RemainingShots
    {
        get
        {
            return this.remainingShots;
        }
        set
        {
            this.remainingShots = value;
        }
    }
    #endregion

    void Start()
    {
        shootSprite = transform.FindChild("Shoot").GetComponent<tk2dAnimatedSprite>();
        sprite = GetComponent<tk2dAnimatedSprite>();
    }

    void OnEnable()
    {
        Level = PlayerController.Instance.GetNamedCounter(StringTable.Get(6012));
        LoadAmmoForLevel();
    }

    protected override bool SpawnBullet (FireSettings weaponStats, Side side, float shakeTime, float offset, bool shakeCam)
    {
        // The caller's offset is ignored; a ValueTable value is passed to the base instead.
        bool canShoot = base.SpawnBullet (weaponStats, side, shakeTime, ValueTable.GetFloat(56074), shakeCam);

        if (canShoot)
        {
            remainingShots -= ValueTable.GetInt(56078);
            sprite.Play();
            shootSprite.Play();
            // Recycling starts only when remainingShots is exactly zero; the parent must have a Turret
            // component.
            if (remainingShots == 0)
            {
                transform.parent.GetComponent<Turret>().StartRecycle();
            }
        }

        return canShoot;
    }

    public void LoadAmmoForLevel()
    {
        // Level must be a valid index into the loadout levels, and OnEnable sets it before this
        // call.
        remainingShots = PlayerController.Instance.SpecialLoadout.Levels[Level].burstCount;
    }
}
