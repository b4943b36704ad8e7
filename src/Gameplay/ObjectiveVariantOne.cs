/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop both set the progress increment from the same named player counter.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantOne : Objective
	{
		public ObjectiveVariantOne()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12504);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12508);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12512), (uint)ValueTable.GetInt(12516));
			ProgressData = new Progress((uint)ValueTable.GetInt(12520), (uint)ValueTable.GetInt(12524), (Progress.ProgressMode)ValueTable.GetInt(12528));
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
