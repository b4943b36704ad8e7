/*
 * Picks a landing point for the jumper before a jump and turns the jumper to face it. Enter draws
 * a random point from the left or right point table, depending on the jumper's current side. It
 * rejects the jumper's current point, points held by other jumpers on the same side, and points
 * that overlap an enemy. Each Exit call turns the owner toward the chosen point and marks the
 * state finished once the rotation reports done. After that, TryTransition hands over to Jump.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Gameplay
{
    public sealed class JumpTargetState : ActorState
    {
        private UnityEngine.GameObject owner;

        private JumperMovement movement;

        private System.Collections.Generic.List<UnityEngine.GameObject> enemies;

        private System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> jumpers;

        private float radius;

        private bool finished;

        /// <summary>
        /// The constructor overwrites this with the owner's instance id, which is used to skip the
        /// owner itself when scanning the enemy list.
        /// </summary>
        private int instanceId = 1;

        public JumpTargetState(UnityEngine.GameObject owner, JumperMovement movement)
            : base()
        {
            this.context = Defaults.JumperStateId.JumpTarget;
            this.owner = owner;
            this.movement = movement;
            this.enemies = LevelManager.Instance.ProgressTracker.Enemies;
            this.jumpers = LevelManager.Instance.ProgressTracker.Jumpers;
            this.instanceId = this.owner.GetInstanceID();
            this.radius = movement.Radius;
            return;
        }

        public override void Enter()
        {
            this.movement.JumpDestiny = this.ChooseJumpPoint(this.movement.CurrentSide);
            this.finished = false;
            return;
        }

        public override void Exit()
        {
            if (this.movement.RotateTowardPoint(this.movement.JumpDestiny))
            {
                this.finished = true;
            }
            return;
        }

        public override bool TryTransition(ref Defaults.JumperStateId nextState)
        {
            nextState = Defaults.JumperStateId.Jump;
            return this.finished;
        }

        private UnityEngine.Vector3 ChooseJumpPoint(Defaults.SpawnMode side)
        {
            UnityEngine.Vector3 point = UnityEngine.Vector3.zero;
            int index = 0;
            // Any side other than Left uses the right-hand table. The chosen index is also stored
            // as CurrentPoint, so the next selection excludes it.
            if (side != Defaults.SpawnMode.Left)
            {
                bool available;
                // Keeps drawing random indices until one passes every check, so the loop returns
                // only if at least one point in the table is available.
                do
                {
                    index = Localizer.RandomUtil.Range(0, Defaults.RightJumpPoints.Length);
                    available = this.IsPointAvailable(index, Defaults.RightJumpPoints[index]);
                }
                while (!available);
                point = Defaults.RightJumpPoints[index];
                this.movement.CurrentPoint = index;
            }
            else
            {
                bool available;
                do
                {
                    index = Localizer.RandomUtil.Range(0, Defaults.LeftJumpPoints.Length);
                    available = this.IsPointAvailable(index, Defaults.LeftJumpPoints[index]);
                }
                while (!available);
                point = Defaults.LeftJumpPoints[index];
                this.movement.CurrentPoint = index;
            }
            return point;
        }

        private bool IsPointAvailable(int index, UnityEngine.Vector3 point)
        {
            if (index == this.movement.CurrentPoint)
            {
                return false;
            }
            if (this.IsPointOccupied(index))
            {
                return false;
            }
            if (this.IsNearEnemy(point))
            {
                return false;
            }
            return true;
        }

        private bool IsPointOccupied(int index)
        {
            foreach (System.Collections.Generic.KeyValuePair<int, UnityEngine.GameObject> pair in this.jumpers)
            {
                JumperMovement other = pair.Value.GetComponent<JumperMovement>();
                // Point indices belong to one side's table, so only jumpers on the same side can
                // hold the same index.
                if (this.movement.CurrentSide == other.CurrentSide)
                {
                    if (index == other.CurrentPoint)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsNearEnemy(UnityEngine.Vector3 point)
        {
            bool near = false;
            int i = 0;
            while (i < this.enemies.Count && !near)
            {
                if (this.instanceId != this.enemies[i].GetInstanceID())
                {
                    // Treats the point and the enemy as circles. With this jumper's radius 0.5 and
                    // an enemy radius 0.3, any point within 0.8 units of that enemy is rejected.
                    if (UnityEngine.Vector3.Distance(point, this.enemies[i].transform.position) <= this.radius + this.enemies[i].GetComponent<EnemyInfo>().Radius)
                    {
                        near = true;
                    }
                }
                i += 1;
            }
            return near;
        }
    }
}
