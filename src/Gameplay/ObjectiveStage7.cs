/*
 * Sets an objective's type, group, reward and progress from value-table lookups, and Start and
 * Stop later replace only the progress increment.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage7 : Objective
	{
		public ObjectiveStage7()
		{
			// Keys run from 11452 to 11476, four apart, across the four properties set here.
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11452);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11456);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11460), (uint)ValueTable.GetValue(11464));
			ProgressData = new Progress((uint)ValueTable.GetValue(11468), (uint)ValueTable.GetValue(11472), (Progress.ProgressMode)ValueTable.GetValue(11476));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11444);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11448);
		}
	}
}
