/*
 * An Objective whose constructor loads its type, group flags, reward and progress settings from
 * ValueTable; Start and Stop set the progress increment to a count of named player counters above
 * a table threshold.
 */
using System;

namespace Gameplay
{
	public sealed class ObjectiveVariantThree : Objective
	{
		public ObjectiveVariantThree()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetInt(12600);
			GroupData = (ObjectiveFlag)ValueTable.GetInt(12604);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetInt(12608), (uint)ValueTable.GetInt(12612));
			ProgressData = new Progress((uint)ValueTable.GetInt(12616), (uint)ValueTable.GetInt(12620), (Progress.ProgressMode)ValueTable.GetInt(12624));
		}

		public override void Start()
		{
			ProgressData.Increment = (uint)CountCountersAboveThreshold();
		}

		public override void Stop()
		{
			ProgressData.Increment = (uint)CountCountersAboveThreshold();
		}

		private int CountCountersAboveThreshold()
		{
			// The array length, slot indices, starting count, loop start and step, threshold and
			// per-hit amount all come from ValueTable, and an index outside the array length
			// throws IndexOutOfRangeException.
			string[] names = new string[ValueTable.GetInt(12560)];
			names[ValueTable.GetInt(12564)] = StringTable.GetString(12580);
			names[ValueTable.GetInt(12568)] = StringTable.GetString(248);
			names[ValueTable.GetInt(12572)] = StringTable.GetString(6012);
			names[ValueTable.GetInt(12576)] = StringTable.GetString(6034);
			int count = ValueTable.GetInt(12580);
			// The step must be positive, or the loop never ends.
			for (int i = ValueTable.GetInt(12584); i < names.Length; i += ValueTable.GetInt(12596))
			{
				if (PlayerController.Instance.GetNamedCounter(names[i]) > ValueTable.GetInt(12588))
				{
					count += ValueTable.GetInt(12592);
				}
			}
			return count;
		}
	}
}
