/*
 * Adds a death sound to EnemyLife. Start finds a sound player on a named child, and the sound is
 * picked from the colour passed in.
 */
using UnityEngine;
using Gameplay;

public class JumperLife : EnemyLife
{
    private FXPlayer fxPlayer;

    protected override void Start()
    {
        base.Start();
        fxPlayer = transform.FindChild(GameConstants.SOUNDS_CHILD).GetComponent<FXPlayer>();
    }

	public override void TakeDamage(int damage, InjureType weaponType)
    {
        base.TakeDamage(damage, weaponType);
    }

    /// <summary>
    /// Any colour other than Clown selects the martian sound.
    /// </summary>
    public void PlayDeathEffect(ButtonId color)
    {
        fxPlayer.Play(LevelManager.DeadBody + AudioTags.Body + (color == ButtonId.Clown ? AudioTags.Clown : AudioTags.Martian) + AudioTags.Death);
    }
}
