using UnityEngine;

namespace Gameplay
{
    public sealed partial class LevelSnapshot
    {
        /// <summary>
        /// Takes the running level into the snapshot, ready for the backup file.
        /// </summary>
        public void Refresh()
        {
            CaptureFromGame();
        }

        /// <summary>
        /// Each placed turret is kept with its remaining shots and level; one above the centre is
        /// an exit trigger, as LevelRestoreState reads it back.
        /// </summary>
        void CaptureTriggers()
        {
            foreach (GameObject turret in PoolManager.Spawned(StringTable.Get(6012)))
            {
                TurretShoots shoots = turret.transform.FindChild(StringTable.Get(6025)).GetComponent<TurretShoots>();
                ObjectiveTrigger.TriggerKind kind = turret.transform.localPosition.y > 0f ? ObjectiveTrigger.TriggerKind.Exit : ObjectiveTrigger.TriggerKind.Enter;
                triggers.Add(new ObjectiveTrigger(kind, shoots.RemainingShots, shoots.Level));
            }
        }

        /// <summary>
        /// Each placed mine is kept with its rotation and local position.
        /// </summary>
        void CaptureSpawnPoints()
        {
            foreach (GameObject mine in PoolManager.Spawned(StringTable.Get(6034)))
                spawnPoints.Add(new SpawnPoint(mine.transform.rotation, mine.transform.localPosition));
        }
    }
}
