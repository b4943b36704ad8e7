/*
 * Sets an objective's type, group, reward and progress from table lookups, and Start and Stop
 * later overwrite only the progress increment.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage4 : Objective
	{
		public ObjectiveStage4()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11344);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11348);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11352), (uint)ValueTable.GetValue(11356));
			// Progress gets keys 11360 and 11364 as unsigned values, then 11368 as its mode.
			ProgressData = new Progress((uint)ValueTable.GetValue(11360), (uint)ValueTable.GetValue(11364), (Progress.ProgressMode)ValueTable.GetValue(11368));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11336);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11340);
		}
	}
}
