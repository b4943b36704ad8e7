/*
 * Abstract actor state: subclasses set the state id in context, implement Enter and Exit, and
 * report the next state through TryTransition.
 */
namespace Gameplay
{
	public abstract class ActorState
	{
		protected Defaults.JumperStateId context;

		protected ActorState()
		{
		}

		public abstract void Enter();

		public abstract void Exit();

		public abstract bool TryTransition(ref Defaults.JumperStateId next);

		public Defaults.JumperStateId GetContext()
		{
			return this.context;
		}

		public virtual void Tick()
		{
		}
	}
}
