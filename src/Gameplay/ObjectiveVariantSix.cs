/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop then reset the progress increment from further table entries.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantSix : Objective
	{
		public ObjectiveVariantSix()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12708);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12712);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12716), (uint)ValueTable.GetInt(12720));
			ProgressData = new Progress((uint)ValueTable.GetInt(12724), (uint)ValueTable.GetInt(12728), (Progress.ProgressMode)ValueTable.GetInt(12732));
		}

		public override void Start()
		{
			// Start and Stop read different keys, so the increment left in place depends on
			// whichever of them ran last.
			ProgressData.Increment = (uint)ValueTable.GetInt(12700);
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetInt(12704);
		}
	}
}
