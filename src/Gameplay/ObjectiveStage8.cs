/*
 * Builds one objective whose type, group, reward and progress come from table lookups, and Start
 * and Stop then reset the progress increment from the table.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage8 : Objective
	{
		public ObjectiveStage8()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11488);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11492);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11496), (uint)ValueTable.GetValue(11500));
			ProgressData = new Progress((uint)ValueTable.GetValue(11504), (uint)ValueTable.GetValue(11508), (Progress.ProgressMode)ValueTable.GetValue(11512));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11480);
		}
		public override void Stop()
		{
			// Reads 11484, four above Start's 11480 and four below the type key 11488.
			ProgressData.Increment = (uint)ValueTable.GetValue(11484);
		}
	}
}
