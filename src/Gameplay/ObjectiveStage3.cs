/*
 * Fills an objective's type, group, reward and progress from value-table lookups, and Start and
 * Stop each load a new progress increment from the table.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage3 : Objective
	{
		/// <summary>
		/// Reads keys 11308 to 11332, four apart, and Start and Stop use the two keys below.
		/// </summary>
		public ObjectiveStage3()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11308);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11312);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11316), (uint)ValueTable.GetValue(11320));
			ProgressData = new Progress((uint)ValueTable.GetValue(11324), (uint)ValueTable.GetValue(11328), (Progress.ProgressMode)ValueTable.GetValue(11332));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11300);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11304);
		}
	}
}
