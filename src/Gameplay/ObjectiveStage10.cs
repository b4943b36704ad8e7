/*
 * Fills an objective's type, group, reward and progress from value-table lookups, after which
 * Start and Stop overwrite only the progress increment.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage10 : Objective
	{
		public ObjectiveStage10()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11556);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11560);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11564), (uint)ValueTable.GetValue(11568));
			ProgressData = new Progress((uint)ValueTable.GetValue(11572), (uint)ValueTable.GetValue(11576), (Progress.ProgressMode)ValueTable.GetValue(11580));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11552);
		}
		public override void Stop()
		{
			// Unlike Start, this reads no table key: a Current of 7 leaves Increment at 7.
			ProgressData.Increment = ProgressData.Current;
		}
	}
}
