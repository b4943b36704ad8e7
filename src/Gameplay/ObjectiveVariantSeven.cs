/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop then reset the progress increment from further table entries.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantSeven : Objective
	{
		public ObjectiveVariantSeven()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12744);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12748);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12752), (uint)ValueTable.GetInt(12756));
			ProgressData = new Progress((uint)ValueTable.GetInt(12760), (uint)ValueTable.GetInt(12764), (Progress.ProgressMode)ValueTable.GetInt(12768));
		}

		public override void Start()
		{
			// Start and Stop read different keys, so the increment left in place depends on
			// whichever of them ran last.
			ProgressData.Increment = (uint)ValueTable.GetInt(12736);
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetInt(12740);
		}
	}
}
