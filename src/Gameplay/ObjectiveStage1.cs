/*
 * Builds one objective from value-table lookups. The constructor sets its type, group, reward and
 * progress, and Start and Stop later overwrite only the progress increment.
 */
namespace Gameplay
{
	/// <summary>
	/// Uses table keys 11228 to 11260, four apart. This is the lowest ObjectiveStage block.
	/// </summary>
	public sealed class ObjectiveStage1 : Objective
	{
		/// <summary>
		/// Reads the block's third through ninth keys, while Start and Stop take the first two.
		/// </summary>
		public ObjectiveStage1()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11236);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11240);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11244), (uint)ValueTable.GetValue(11248));
			ProgressData = new Progress((uint)ValueTable.GetValue(11252), (uint)ValueTable.GetValue(11256), (Progress.ProgressMode)ValueTable.GetValue(11260));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11228);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11232);
		}
	}
}
