namespace Gameplay
{
	/// <summary>
	/// Uses table keys 11652 to 11684, four apart. This is the highest block of the ObjectiveStage
	/// classes. Start reads 11652 and Stop reads 11656.
	/// </summary>
	public sealed class ObjectiveStage13 : Objective
	{
		public ObjectiveStage13()
		{
			TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11660);
			GroupData = (ObjectiveFlag)ValueTable.GetValue(11664);
			RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11668), (uint)ValueTable.GetValue(11672));
			ProgressData = new Progress((uint)ValueTable.GetValue(11676), (uint)ValueTable.GetValue(11680), (Progress.ProgressMode)ValueTable.GetValue(11684));
		}
		public override void Start()
		{
			// Start changes only Increment. The reward and progress rules stay as the constructor
			// set them.
			ProgressData.Increment = (uint)ValueTable.GetValue(11652);
		}
		public override void Stop()
		{
			ProgressData.Increment = (uint)ValueTable.GetValue(11656);
		}
	}
}
