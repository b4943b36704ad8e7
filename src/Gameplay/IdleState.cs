/*
 * Idle state of the jumper state machine: Enter and Exit do nothing, and every TryTransition call
 * returns true with a randomly drawn next state.
 */
using System.Runtime.CompilerServices;

namespace Gameplay
{
    public sealed class IdleState : ActorState
    {
        public IdleState()
            : base()
        {
            this.context = Defaults.JumperStateId.Idle;
            return;
        }

        public override void Enter()
        {
            return;
        }

        public override void Exit()
        {
            return;
        }

        public override bool TryTransition(ref Defaults.JumperStateId nextState)
        {
            nextState = this.ChooseNextState();
            return true;
        }

        private Defaults.JumperStateId ChooseNextState()
        {
            // The random integer is cast straight to a state id, so the enum's numeric values
            // decide which state follows.
            return (Defaults.JumperStateId)Localizer.RandomUtil.Range(0, 1);
        }
    }
}
