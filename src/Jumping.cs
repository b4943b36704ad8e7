/*
 * A jump state for a GameObject. On Enter it moves the object back along z, plays a sprite clip
 * and asks JumperMovement to slide toward its jump destination. TryTransition writes a table-read
 * next state id on every call and returns the endAnimation flag, which Enter and Tick both set
 * from table values.
 */
using Gameplay;
using UnityEngine;

public class Jumping : ActorState
{
	private GameObject gameObj;

	private JumperMovement gameMove;

	private tk2dAnimatedSprite animatedSprite;

	private bool endAnimation;

	private float jumpDestiny = Defaults.JumperJumpDestiny;

	public Jumping(GameObject gameObj, JumperMovement gameMove)
	{
		this.context = (Defaults.JumperStateId)ValueTable.GetInt(5852);
		this.gameObj = gameObj;
		this.gameMove = gameMove;
		// The constructor needs a tk2dAnimatedSprite on gameObj, because DownFall uses
		// animatedSprite directly.
		this.animatedSprite = this.gameObj.GetComponent<tk2dAnimatedSprite>();
	}

	public override void Enter()
	{
		this.endAnimation = ValueTable.GetInt(5832) != 0;
		this.DownFall();
	}

	public override void Exit()
	{
	}

	public override bool TryTransition(ref Defaults.JumperStateId next)
	{
		next = (Defaults.JumperStateId)ValueTable.GetInt(5836);
		return this.endAnimation;
	}

	public override void Tick()
	{
		this.endAnimation = ValueTable.GetInt(5840) != 0;
	}

	private void DownFall()
	{
		Transform transform = this.gameObj.transform;
		transform.position += UnityEngine.Vector3.back * ValueTable.GetFloat(5848);
		this.animatedSprite.Play(StringTable.GetString(6695));
		this.animatedSprite.Resume();
		this.animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.EndFallDown);
		// The first argument is the mover's own JumpDestiny, and the second is this state's
		// jumpDestiny field, which starts from Defaults.JumperJumpDestiny.
		this.gameMove.SlideTo(this.gameMove.JumpDestiny, this.jumpDestiny);
	}

	private void EndFallDown(tk2dAnimatedSprite o, int i)
	{
	}
}
