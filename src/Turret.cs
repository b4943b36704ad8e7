/*
 * Controls a turret's visibility and its return to the object pool. Start caches the base and head
 * sprites and the LockOn found on one of them, then sets visibility. StartRecycle plays sound and
 * particles, waits until both stop, then returns the object through PoolObject.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public class Turret : MonoBehaviour
{

    private int i = 0;
    private ParticleSystem particle;
    private FXPlayer sounds;
    private LockOn lockon;
    private tk2dSprite[] sprites = new tk2dSprite[ValueTable.GetInt(56070)];

    void OnEnable()
    {
        // Skipped on the first enable, because lockon is only assigned in Start, which Unity runs
        // after OnEnable.
        if (lockon != null)
        {
            SetVisible(ValueTable.GetInt(56042) != 0);
        }
    }
    // Use this for initialization
    void Start()
    {
        particle = transform.GetComponentInChildren<ParticleSystem>();
        sounds = GetComponent<FXPlayer>();
        sprites[ValueTable.GetInt(56046)] = transform.FindChild("TurretBase").GetComponent<tk2dSprite>();
        sprites[ValueTable.GetInt(56050)] = transform.FindChild("TurretHead").GetComponent<tk2dSprite>();
        lockon = sprites[ValueTable.GetInt(56054)].GetComponent<LockOn>();
        SetVisible(ValueTable.GetInt(56058) != 0);
    }

	public void StartRecycle()
    {
		StartCoroutine(rePoolTurret());
		
    }

    private IEnumerator rePoolTurret()
    {
        this.SetVisible(ValueTable.GetInt(76270) != 0);

        sounds.Play();
        particle.Play();

        // The do-while yields one frame before it checks, so effects started just now get a frame
        // to report that they are playing.
        do
        {
            yield return null;
        }
        while (particle.isPlaying || sounds.IsPlaying);

        GetComponent<PoolObject>().ReturnToPool();
    }

    private void SetVisible(bool visible)
    {
        for (i = ValueTable.GetInt(56062); i < sprites.Length; i += ValueTable.GetInt(56066))
        {
            tk2dSprite temp = sprites[i];
            // White minus black keeps RGB at 1 and sets alpha to 0, which hides the sprite without
            // disabling it.
            temp.color = visible ? Color.white : Color.white - Color.black;
        }
        // Aiming is switched on and off together with the sprites.
        lockon.enabled = visible;
    }
}
