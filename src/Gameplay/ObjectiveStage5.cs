/*
 * Builds one objective from value-table lookups for type, group, reward and progress, and Start
 * and Stop then reset the progress increment from the table.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage5 : Objective
	{
		public ObjectiveStage5()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11380);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11384);
			// The reward pairs a coroutine target from 11388 with an unsigned value from 11392.
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11388), (uint)ValueTable.GetValue(11392));
			ProgressData = new Progress((uint)ValueTable.GetValue(11396), (uint)ValueTable.GetValue(11400), (Progress.ProgressMode)ValueTable.GetValue(11404));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11372);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11376);
		}
	}
}
