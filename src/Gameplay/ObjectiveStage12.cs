/*
 * Builds one objective from value-table lookups. The constructor sets type, group, reward and
 * progress, and Start and Stop then swap the progress increment between two table values.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage12 : Objective
	{
		public ObjectiveStage12()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11624);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11628);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11632), (uint)ValueTable.GetValue(11636));
			ProgressData = new Progress((uint)ValueTable.GetValue(11640), (uint)ValueTable.GetValue(11644), (Progress.ProgressMode)ValueTable.GetValue(11648));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11616);
		}
		/// <summary>
		/// Reads 11620, four above Start's 11616 and just below the constructor's keys.
		/// </summary>
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11620);
		}
	}
}
