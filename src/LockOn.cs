/*
 * Aims a turret at the closest enemy inside lockRange and fires once it is aligned; with no target
 * it sweeps between angle limits. Start keeps the level's enemy list. OnEnable caches TurretShoots
 * and picks the limits and a start rotation by whether the turret sits above the level center.
 * Update does the search, the turn and the fire each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class LockOn : MonoBehaviour
{
    #region Private
    #region RecycledItems
    private List<GameObject> enemyList;
    /// <summary>
    /// Sets the idle sweep direction; Update recomputes it when the turret leaves or enters its
    /// Min–Max window, depending on its side.
    /// </summary>
    private bool wasRev = false;
    /// <summary>
    /// Euler z limits of the idle sweep, set in OnEnable for each side of the level center.
    /// </summary>
    private float Max;
    private float Min;
    private TurretShoots tshoot;
    private float nearestDistance;
    private Vector2 nearestPosition = Vector2.zero;
    private float current_angle;
    private float desired_angle;
    private float Delta_angle;
    private float Clamped_delta_angle;
    #endregion
    #endregion

    #region Public
    public float lockRange;
    public float rotationSpeed;
    public LockOn()
    {
        wasRev = ValueTable.GetInt(56038) != 0;
        nearestPosition = Vector2.zero;
    }

    void Start()
    {
        enemyList = LevelManager.Instance.ProgressTracker.Enemies;
    }

    void OnEnable()
    {
        if (tshoot == null)
            tshoot = GetComponent<TurretShoots>();

        if (transform.position.y > LevelManager.Instance.LevelCenter.y)
        {
            Min = ValueTable.GetFloat(55938);
            Max = ValueTable.GetFloat(55942);
            transform.rotation = Quaternion.Euler(Vector3.forward * ValueTable.GetFloat(55946));
        }
        else
        {
            Min = ValueTable.GetFloat(55950);
            Max = ValueTable.GetFloat(55954);
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    void Update()
    {
        // nearestDistance starts as a sentinel each frame and is lowered to the nearest enemy's
        // distance within lockRange.
        nearestDistance = ValueTable.GetFloat(55958);
        nearestPosition = Vector2.zero;
        current_angle = transform.rotation.eulerAngles.z;

        // The comparisons are strict: an enemy at exactly lockRange is ignored, and on equal
        // distance the earlier list entry wins.
        for (int i = ValueTable.GetInt(55962); i < enemyList.Count; i += ValueTable.GetInt(55966)) //Find Nearest Target
        {
            float targetDistance = Vector2.Distance(transform.position, enemyList[i].transform.position);
            if (targetDistance < lockRange)
            {
                if (targetDistance < nearestDistance)
                {
                    nearestPosition = enemyList[i].transform.position;
                    nearestDistance = targetDistance;
                }
            }
        }

        // If nearestDistance still holds the sentinel, no target was found this frame and the turret
        // sweeps instead.
        if (nearestDistance != ValueTable.GetFloat(55970))
        {
            // Atan2 is given x before y, so the angle is measured from the up axis.
            desired_angle = Mathf.Atan2(nearestPosition.x - this.transform.position.x, nearestPosition.y - this.transform.position.y) * ValueTable.GetFloat(55974);
            // C# % keeps the sign of the dividend, so a negative sum leaves Delta_angle negative.
            Delta_angle = (desired_angle + current_angle + ValueTable.GetFloat(55978)) % ValueTable.GetFloat(55982);

            if (Delta_angle > ValueTable.GetFloat(55986))
            {
                Delta_angle -= ValueTable.GetFloat(55990);
            }

            // Caps the turn per frame: with rotationSpeed 90 and deltaTime 0.02 the turret turns
            // at most 1.8 in one frame.
            Clamped_delta_angle = Mathf.Min(Mathf.Abs(Delta_angle), rotationSpeed * Time.deltaTime); //if Delta angle > speed * Time.deltaTime
            if (Delta_angle < ValueTable.GetFloat(55994))
            {
                Clamped_delta_angle *= ValueTable.GetFloat(55998);
            }
            // Rotating about Vector3.back makes a positive step lower the Euler z angle.
            this.transform.Rotate(Vector3.back * Clamped_delta_angle);

            // Fires only when the remaining delta fits within one frame's turn, choosing Side from
            // the current z angle. While the turret is still turning, ResetCooldown runs each
            // frame instead.
            if (Mathf.Abs(Delta_angle) <= rotationSpeed * Time.deltaTime)  //Reached target
            {
                // instantiate the bullet
                tshoot.TryFire (PlayerController.Instance.SpecialLoadout.Levels [tshoot.Level], (transform.rotation.eulerAngles.z > ValueTable.GetFloat(56002)) ? (Side)ValueTable.GetInt(56006) : (Side)ValueTable.GetInt(56010), ValueTable.GetFloat(56014), (ValueTable.GetInt(56018) != 0));
            }
            else
            {
                tshoot.ResetCooldown();
            }
        }
        else
        {

            this.transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime) * (wasRev ? ValueTable.GetInt(56022) : ValueTable.GetInt(56026)));

            // True when z lies strictly between Min and Max; at or below Min a ValueTable flag
            // decides.
            bool inRange = transform.rotation.eulerAngles.z > Min ? transform.rotation.eulerAngles.z < Max : ValueTable.GetInt(56030) != 0;
            // Because of the XOR, direction is recomputed for turrets above the center while they
            // are outside the window, and for those below while they are inside it.
            if ((transform.position.y > LevelManager.Instance.LevelCenter.y) ^ inRange)
            {
                wasRev = (transform.rotation.eulerAngles.z < ValueTable.GetFloat(56034)) ^ (transform.position.y > LevelManager.Instance.LevelCenter.y);
            }
        }
    }
    #endregion



}
