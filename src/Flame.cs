/*
 * Flame projectile that travels along its local up axis, scales up and fades out over Lifetime,
 * then returns itself to the pool once.
 */
using UnityEngine;

public class Flame : Bullet {
    public float Lifetime;
    public float GrowthPercent;
    public float TransparencyPercent;

    private float _elapsedTime;
    private bool _despawned;
    private tk2dAnimatedSprite _anim;

    private void Awake() {
        _anim = GetComponent<tk2dAnimatedSprite>();
    }

    private void OnEnable() {
        _elapsedTime = 0.0f;
        _despawned = false;
    }

    protected override void Update() {
        transform.Translate(Vector3.up * Time.deltaTime * speed);

        _elapsedTime += Time.deltaTime;
        float normalise;

        // A zero Lifetime skips the division and renders the flame fully grown and transparent.
        if (Lifetime == 0.0f)
            normalise = 1.0f;
        else
            normalise = _elapsedTime / Lifetime;

        // With GrowthPercent 0.25, the flame reaches full scale a quarter of the way through its
        // life.
        _anim.scale = Vector3.one * Mathf.Min(1.0f, normalise / GrowthPercent);

        Color col = _anim.color;
        // Alpha stays at 1 until the final TransparencyPercent of life. With 0.5, normalise 0.75
        // gives 0.25 / 0.5 = 0.5.
        col.a = Mathf.Max(0.0f, Mathf.Min(1.0f, (1.0f - normalise) / TransparencyPercent));
        _anim.color = col;

        if (_elapsedTime > Lifetime && !_despawned) {
            GetComponent<PoolObject>().ReturnToPool();
            _despawned = true;
        }
    }

    public override void StartMoving(Vector3 position, float distance, Side side, Constants.WeaponTypes type, int damage, bool piercing, Quaternion rotation, bool shooterIsPlayer) {
		base.StartMoving(position, distance, side, type, damage, piercing, rotation, shooterIsPlayer);

        Reset();
    }

    private void Reset() {
        _anim.scale = Vector3.zero;

        Color col = _anim.color;
        col.a = 1.0f;
        _anim.color = col;
    }
}
