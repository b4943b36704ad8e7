/*
 * Drives a one-shot blast wave centred on the level centre, whose radius grows linearly from zero
 * to Radius over Duration seconds. During that window, each frame it scans the shared enemy list,
 * damages every enemy inside the current radius and counts each hit. After Duration it reports the
 * count to objectives and frame stats at most once, then deactivates its GameObject at
 * DeactivateTime. RestoreState rearms it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Gameplay;

public class Explosion : MonoBehaviour {
    public float Duration;
    public float Radius;
    public int Damage;
    public float DeactivateTime;

    private float _elapsedTime;
    /// <summary>
    /// Counts damage calls, not confirmed deaths, so an enemy is counted again on every frame it is
    /// inside the radius.
    /// </summary>
    private uint _killCount;
    private bool _elapsedObjectiveCalled, _activityDisabled;

    /// <summary>
    /// Holds the same list instance as the progress tracker, so enemies added to or removed from it
    /// show up here.
    /// </summary>
    private List<GameObject> _enemyList;
    private Vector2 _enemyPosition = Vector2.zero , _explosionCentre = Vector3.zero;
    private List<int> _deathList = new List<int>();

    private void Start() {
        _explosionCentre = LevelManager.Instance.LevelCenter;
        _enemyList = LevelManager.Instance.ProgressTracker.Enemies;
    }

    private void Update() {
        if (!_elapsedObjectiveCalled) {
            _elapsedTime += Time.deltaTime;

            if (_elapsedTime <= Duration) {
                _deathList.Clear();
                for (int i = 0; i < _enemyList.Count; ++i) {
                    _enemyPosition.x = _enemyList[i].transform.position.x;
                    _enemyPosition.y = _enemyList[i].transform.position.y;

                    if (_enemyList[i].GetComponent<EnemyInfo>().Type == Constants.ObjectiveType.KINGPIN)
                        CorrectForKingpin();

                    // The threshold grows with time: Radius 10, Duration 2 and 0.5 s elapsed give
                    // 10 * 0.25 = 2.5 units.
                    if (Vector2.Distance(_enemyPosition, _explosionCentre) <= Radius * (_elapsedTime / Duration)) {
                        _deathList.Add(_enemyList[i].GetInstanceID());
                    }                
                }

                bool found = false;
                int index = 0;
                // Each recorded ID is looked up again in the enemy list. The inner loop stops on
                // the first match and leaves index on it, and an ID that is not found is skipped.
                for (int j = 0; j < _deathList.Count; ++j) {
                    for (int i = 0; !found && i < _enemyList.Count; ++i) {
                        found = _enemyList[i].GetInstanceID() == _deathList[j];
                        index = i;
                    }

                    if (found) {
                        _enemyList[index].GetComponent<Life>().TakeDamage(Damage, InjureType.EXPLOSIVE);
                        _killCount++;
                        found = false;
                        index = 0;
                    }
                }
            } 
            else if (!_activityDisabled) {
                // Runs only on the first frame after Duration, because the flag is set before
                // reporting.
                _activityDisabled = true;
                trackKillCount(_killCount);
                LevelManager.Instance.PlayerStats.Stats.RecordFrame(_killCount > 0);
            }


            // Checked on every frame, independently of the damage window. Once set, the flag stops
            // all further Update work until RestoreState clears it.
            if (_elapsedTime >= DeactivateTime) {
                _elapsedObjectiveCalled = true;
                this.gameObject.SetActive(false);
            }
        }
    }

    public void RestoreState() {
        _elapsedTime = 0.0f;
        _killCount = 0;
        _elapsedObjectiveCalled = false;
        _activityDisabled = false;

        base.GetComponent<FXPlayer>().Play(); 
        base.GetComponent<ParticleSystem>().Play();        
    }

    /// <summary>
    /// Only the highest threshold reached applies. The top tier awards a flag, lower tiers
    /// increment every objective from BALLOONFX2 up to their own, and counts below FX2 record
    /// nothing.
    /// </summary>
    void trackKillCount(uint killCount) {
        if (killCount >= ConstFXPlayer.FXMAX)
            GameData.Instance.AwardFlag(ObjectiveFlag.BALLOONFXMAX, killCount);
        else if (killCount >= ConstFXPlayer.FX5)
        {
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX2, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX3, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX4, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX5, killCount);
        }
        else if (killCount >= ConstFXPlayer.FX4)
        {
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX2, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX3, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX4, killCount);
        }
        else if (killCount >= ConstFXPlayer.FX3)
        {
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX2, killCount);
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX3, killCount);
        }
        else if (killCount >= ConstFXPlayer.FX2)
        {
            GameData.Instance.IncreaseObjectives(Constants.ObjectiveType.BALLOONFX2, killCount);
        }
    }

    private void CorrectForKingpin() {
        // represent the kingpin hitbox with only one explosion pos so large kingpins aren't all knocked back as they move closer.

        Vector2 dir = _explosionCentre - _enemyPosition;
        dir.Normalize();
        // Shifts the sampled point toward the centre by KINGPIN_NORMALIZED_VELOCITY units, so a
        // kingpin is caught earlier than its pivot alone would allow.
        dir *= Constants.KINGPIN_NORMALIZED_VELOCITY;

        _enemyPosition = _enemyPosition + dir;
    }
}
