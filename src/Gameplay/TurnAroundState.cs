/*
 * Walks the jumper back to the start point on its side of the level, turning it to face the way it
 * moves. Enter compares the owner's x with the level center to pick the left or right start point.
 * It records that side and enables the matching spawn flag on the enemy generator. Each Exit call
 * steps toward the start point until the jumper is within 0.1 units, after which TryTransition
 * hands over to Jump.
 */
using System.Runtime.CompilerServices;

namespace Gameplay
{
    public sealed class TurnAroundState : ActorState
    {
        private UnityEngine.GameObject owner;

        private JumperMovement movement;

        private float centerX;

        private bool finished;

        public TurnAroundState(UnityEngine.GameObject owner, JumperMovement movement)
            : base()
        {
            this.context = Defaults.JumperStateId.TurnAround;
            this.owner = owner;
            this.movement = movement;
            this.centerX = LevelManager.Instance.LevelCenter.x;
            return;
        }

        public override void Enter()
        {
            // A position exactly on the center counts as the right side.
            if (this.owner.transform.position.x < this.centerX)
            {
                this.movement.Destiny = this.movement.LeftStartPoint;
                this.movement.CurrentSide = Defaults.SpawnMode.Left;
                // The generator is looked up by name on every Enter, so an object with that name
                // and a SpawnZombies component must exist.
                UnityEngine.GameObject.Find(GameConstants.ENEMYGENERATOR).GetComponent<SpawnZombies>().AllowNormalSpawns = true;
            }
            else
            {
                this.movement.Destiny = this.movement.RightStartPoint;
                this.movement.CurrentSide = Defaults.SpawnMode.Right;
                UnityEngine.GameObject.Find(GameConstants.ENEMYGENERATOR).GetComponent<SpawnZombies>().AllowAltSpawns = true;
            }
            this.finished = false;
            return;
        }

        public override void Exit()
        {
            if (UnityEngine.Vector2.Distance(this.movement.Destiny, this.movement.GetCurrentPosition()) > 0.1f)
            {
                this.movement.MoveTowardDestiny();
                // Atan2 takes x first, so the angle is measured from up, and Rad2Deg converts
                // radians to degrees. With Destiny straight to the right, atan2(1, 0) gives 90
                // degrees, which about Vector3.back turns the up axis to face right.
                float angle = UnityEngine.Mathf.Atan2(this.movement.Destiny.x - this.owner.transform.localPosition.x, this.movement.Destiny.y - this.owner.transform.localPosition.y) * UnityEngine.Mathf.Rad2Deg;
                // Rotation is set only while moving, so the final facing is the direction of the
                // last step.
                this.owner.transform.rotation = UnityEngine.Quaternion.AngleAxis(angle, UnityEngine.Vector3.back);
            }
            else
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
    }
}
