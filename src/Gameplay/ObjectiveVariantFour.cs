/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop then reset the progress increment from further table entries.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantFour : Objective
	{
		public ObjectiveVariantFour()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12636);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12640);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12644), (uint)ValueTable.GetInt(12648));
			ProgressData = new Progress((uint)ValueTable.GetInt(12652), (uint)ValueTable.GetInt(12656), (Progress.ProgressMode)ValueTable.GetInt(12660));
		}

		public override void Start()
		{
			// Start and Stop read different keys, so the increment left in place depends on
			// whichever of them ran last.
			ProgressData.Increment = (uint)ValueTable.GetInt(12628);
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetInt(12632);
		}
	}
}
