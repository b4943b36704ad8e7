using UnityEngine;
using System.Collections.Generic;
using Gameplay;

/// <summary>
/// Utilises OnTriggerEnter to watch for enemy CollisionObject entry into the flame's hitbox.
/// </summary>
public class FlameHitter : MonoBehaviour {
    private int _damage;
	private float _firstHitTime;
	private float _startTime;
    private SortedDictionary<int, Life> _currentlyHitObjects = new SortedDictionary<int, Life>();
    private List<int> _objectsToRemove = new List<int>();

    private void Start() {
        // Expects the Armory two levels up; damage is read once, so later weapon slot changes are
        // not seen.
        _damage = transform.parent.parent.GetComponent<Armory>().WeaponSlots[Constants.STARTING_WEAPON_INDEX].pierceCount;
    }

    private void OnEnable() {
		if (LevelManager.Instance != null && LevelManager.Instance.PlayerStats != null && LevelManager.Instance.PlayerStats.Stats != null)
        _startTime = LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime;
		else
			_startTime = 0.0f;

        _currentlyHitObjects.Clear();
    }

    private void OnDisable() {
		// The flame time is reported when the hitbox turns off, unless the level or its stats are
		// gone (as OnEnable checks).
		if (LevelManager.Instance != null && LevelManager.Instance.PlayerStats != null && LevelManager.Instance.PlayerStats.Stats != null)
		LevelManager.Instance.PlayerStats.Stats.AddWindowLength(
				LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime - 
				_startTime);
    }

    public void DamageTargets() {
        foreach (KeyValuePair<int, Life> pair in _currentlyHitObjects) {   
            // if it's now inactive, don't damage it
            if (!pair.Value.gameObject.activeSelf) {
                // Removal is deferred because a SortedDictionary cannot be changed while it is
                // being enumerated.
                _objectsToRemove.Add(pair.Key);
                continue;
            }
            else
            	pair.Value.TakeDamage(_damage, InjureType.FLAME);
        }

        foreach (int id in _objectsToRemove) {
            _currentlyHitObjects.Remove(id);
        }

        _objectsToRemove.Clear();
    }

    private void OnTriggerEnter(Collider other) {
        // only add new hits between sub emission calls
       	if (!_currentlyHitObjects.ContainsKey(other.gameObject.GetInstanceID()))
       	{
			// only start tracking after the first valid hit is recorded
			if (_currentlyHitObjects.Count == 0)
				_firstHitTime = LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime;
            // Assumes the entering collider has a Life; a null entry would fail in DamageTargets.
            _currentlyHitObjects.Add(other.gameObject.GetInstanceID(), other.GetComponent<Life>());
       	}
    }

	private void OnTriggerExit(Collider other)
	{
		if (_currentlyHitObjects.ContainsKey(other.gameObject.GetInstanceID()))
		{
			_currentlyHitObjects.Remove(other.gameObject.GetInstanceID());
			// Reported only when the last tracked target leaves; targets removed in DamageTargets
			// do not trigger this.
			if (_currentlyHitObjects.Count == 0)
				LevelManager.Instance.PlayerStats.Stats.AddWindowElapsed(
						LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime - 
						_firstHitTime);
		}
	}
}
