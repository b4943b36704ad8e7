/*
 * Aims the jumper at its side's spawn point, starts the aiming clip, then waits a fixed time
 * before choosing a random next state. Each Exit call rotates the jumper until it is aimed and
 * plays the clip once aiming succeeds. Afterwards it adds frame time until waitTime is reached,
 * and only then does TryTransition return true.
 */
using System.Runtime.CompilerServices;

namespace Gameplay
{
    public sealed class WaitAnimationState : ActorState
    {
        private UnityEngine.GameObject owner;

        private JumperMovement movement;

        private tk2dAnimatedSprite sprite;

        private float timer;

        private bool finished;

        private bool aimed;

        private float waitTime = Defaults.AimWaitTime;

        public WaitAnimationState(UnityEngine.GameObject owner, JumperMovement movement)
            : base()
        {
            this.context = Defaults.JumperStateId.WaitAnimation;
            this.owner = owner;
            this.movement = movement;
            this.sprite = this.owner.GetComponent<tk2dAnimatedSprite>();
            return;
        }

        public override void Enter()
        {
            this.timer = 0f;
            this.finished = false;
            this.aimed = false;
            return;
        }

        public override void Exit()
        {
            if (!this.aimed)
            {
                // CurrentSide's value minus one indexes SpawnPoints, so side values are expected
                // to start at 1.
                this.aimed = this.movement.RotateTowardPoint(LevelManager.Instance.SpawnPoints[(int)this.movement.CurrentSide - 1]);
                if (this.aimed)
                {
                    this.sprite.Play("jumper_shoot_miral");
                    this.sprite.Resume();
                }
            }
            else
            {
                this.timer += UnityEngine.Time.deltaTime;
                // The timer starts only after aiming. With waitTime 1 at 60 frames per second,
                // finished is set about 60 calls later.
                if (this.timer >= this.waitTime)
                {
                    this.finished = true;
                }
            }
            return;
        }

        public override bool TryTransition(ref Defaults.JumperStateId nextState)
        {
            nextState = this.ChooseNextState();
            return this.finished;
        }

        private Defaults.JumperStateId ChooseNextState()
        {
            // The drawn integer is cast straight to a state id, so the enum's numbering decides
            // which states can follow.
            return (Defaults.JumperStateId)Localizer.RandomUtil.Range(1, 6);
        }
    }
}
