/*
 * Sets an objective's type, group, reward and progress from table lookups, and Start and Stop each
 * reset the progress increment from the table.
 */
namespace Gameplay
{
	public sealed class ObjectiveStage2 : Objective
	{
		public ObjectiveStage2()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11272);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11276);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11280), (uint)ValueTable.GetValue(11284));
			ProgressData = new Progress((uint)ValueTable.GetValue(11288), (uint)ValueTable.GetValue(11292), (Progress.ProgressMode)ValueTable.GetValue(11296));
		}
		public override void Start()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11264);
		}
		/// <summary>
		/// Reads 11268, four keys above Start's 11264.
		/// </summary>
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11268);
		}
	}
}
