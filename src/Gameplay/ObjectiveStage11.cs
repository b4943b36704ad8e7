/*
 * Sets an objective's type, group, reward and progress from table lookups, and Start and Stop
 * later replace only the progress increment.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage11 : Objective
	{
		public ObjectiveStage11()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11588);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11592);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11596), (uint)ValueTable.GetValue(11600));
			ProgressData = new Progress((uint)ValueTable.GetValue(11604), (uint)ValueTable.GetValue(11608), (Progress.ProgressMode)ValueTable.GetValue(11612));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11584);
		}
		public override void Stop()
		{
			// Takes the increment from progress state instead of the table, so a Current of 3
			// makes Increment 3.
			ProgressData.Increment = ProgressData.Current;
		}
	}
}
