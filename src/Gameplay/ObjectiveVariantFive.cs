/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop then reset the progress increment from further table entries.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantFive : Objective
	{
		public ObjectiveVariantFive()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12672);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12676);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12680), (uint)ValueTable.GetInt(12684));
			ProgressData = new Progress((uint)ValueTable.GetInt(12688), (uint)ValueTable.GetInt(12692), (Progress.ProgressMode)ValueTable.GetInt(12696));
		}

		public override void Start()
		{
			// Start and Stop read different keys, so the increment left in place depends on
			// whichever of them ran last.
			ProgressData.Increment = (uint)ValueTable.GetInt(12664);
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetInt(12668);
		}
	}
}
