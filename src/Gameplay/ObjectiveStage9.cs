/*
 * Fills an objective's type, group, reward and progress from value-table lookups, and Start and
 * Stop each load a new progress increment from the table.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage9 : Objective
	{
		public ObjectiveStage9()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11524);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11528);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11532), (uint)ValueTable.GetValue(11536));
			// The two unsigned values come from 11540 and 11544, and the mode comes from 11548.
			ProgressData = new Progress((uint)ValueTable.GetValue(11540), (uint)ValueTable.GetValue(11544), (Progress.ProgressMode)ValueTable.GetValue(11548));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11516);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11520);
		}
	}
}
