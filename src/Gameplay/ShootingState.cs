/*
 * Aims the jumper at its side's spawn point, plays the shooting clip and fires a bullet when the
 * clip reaches the fire frame. Enter resets the flags. Each Exit call first rotates the jumper
 * toward the target; once it is aimed, Exit starts the clip and watches its frames. The clip's
 * completion callback sets finished, and TryTransition then moves to Jump or Move at random.
 */
using System.Runtime.CompilerServices;

namespace Gameplay
{
    public sealed class ShootingState : ActorState
    {
        private UnityEngine.GameObject owner;

        private JumperMovement movement;

        private tk2dAnimatedSprite sprite;

        private bool finished;

        private bool aimed;

        private JumperAttack attack;

        private int lastSpriteId = -1;

        private int fireSpriteId = 0;

        public ShootingState(UnityEngine.GameObject owner, JumperMovement movement)
            : base()
        {
            this.context = Defaults.JumperStateId.Shoot;
            this.owner = owner;
            this.movement = movement;
            this.attack = owner.GetComponent<JumperAttack>();
            this.sprite = this.owner.GetComponent<tk2dAnimatedSprite>();
            // The fire frame's id is looked up once here; Exit compares the current frame against
            // it to know when to fire.
            this.fireSpriteId = this.sprite.GetSpriteIdByName("jumper_atk_miral_0003");
            return;
        }

        public override void Enter()
        {
            this.finished = false;
            this.aimed = false;
            // Reset to -1 so the first frame seen after aiming always counts as a change.
            this.lastSpriteId = -1;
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
                    this.sprite.Play("jumper_shoot");
                    this.sprite.Resume();
                    this.sprite.animationCompleteDelegate = this.OnAnimationComplete;
                }
            }
            else if (this.sprite.spriteId != this.lastSpriteId)
            {
                if (this.sprite.spriteId == this.fireSpriteId)
                {
                    this.FireBullet();
                }
                this.lastSpriteId = this.sprite.spriteId;
            }
            return;
        }

        public override bool TryTransition(ref Defaults.JumperStateId nextState)
        {
            nextState = this.ChooseNextState();
            return this.finished;
        }

        private void OnAnimationComplete(tk2dAnimatedSprite animatedSprite, int clipId)
        {
            this.finished = true;
            return;
        }

        private void FireBullet()
        {
            this.movement.SoundComponent.Play("Salto_Disparo");
            UnityEngine.GameObject bulletObject = PoolManager.Spawn("JumperBullet");
            JumperBullet bullet = bulletObject.GetComponent<JumperBullet>();
            UnityEngine.Vector3 position = this.owner.transform.position;
            float speed = 0.5f;
            int side;
            // A jumper right of the level center gives side 2; any other position gives side 1,
            // including one exactly at the center.
            if (this.owner.transform.position.x > LevelManager.Instance.LevelCenter.x)
            {
                side = 2;
            }
            else
            {
                side = 1;
            }
            bullet.Launch(position, speed, (Side)side, string.Empty, this.attack.Damage, this.owner.transform.rotation);
            return;
        }

        private Defaults.JumperStateId ChooseNextState()
        {
            // An even draw leads to Jump and an odd one to Move.
            if (Localizer.RandomUtil.Range(0, 100) % 2 == 0)
            {
                return Defaults.JumperStateId.Jump;
            }
            return Defaults.JumperStateId.Move;
        }
    }
}
