/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop both set the progress increment from the same named player counter.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantTwo : Objective
	{
		public ObjectiveVariantTwo()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12532);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12536);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12540), (uint)ValueTable.GetInt(12544));
			ProgressData = new Progress((uint)ValueTable.GetInt(12548), (uint)ValueTable.GetInt(12552), (Progress.ProgressMode)ValueTable.GetInt(12556));
		}

		public override void Start()
		{
			// The counter is read fresh on each call, so Stop picks up any change made since
			// Start.
			ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12458));
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12458));
		}
	}
}
