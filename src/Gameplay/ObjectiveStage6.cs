/*
 * Fills an objective's type, group, reward and progress from table lookups, and Start and Stop
 * each overwrite the progress increment with a table value.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage6 : Objective
	{
		public ObjectiveStage6()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11416);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11420);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11424), (uint)ValueTable.GetValue(11428));
			ProgressData = new Progress((uint)ValueTable.GetValue(11432), (uint)ValueTable.GetValue(11436), (Progress.ProgressMode)ValueTable.GetValue(11440));
		}
		public override void Start()
		{
			// Reads 11408, the lowest key of this class's block, four below Stop's.
			ProgressData.Increment = (uint)ValueTable.GetValue(11408);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11412);
		}
	}
}
