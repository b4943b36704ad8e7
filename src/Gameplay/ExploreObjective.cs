/*
 * Creates an explore objective whose type, group, reward and progress settings are fetched from
 * ValueTable entries. Its Start and Stop overrides rewrite only fields of that Progress object.
 */
using System;

namespace Gameplay
{
    public sealed class ExploreObjective : Objective
    {
        public ExploreObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10460);
            GroupData = (ObjectiveFlag)ValueTable.Get(10464);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10468), (uint)ValueTable.Get(10472));
            ProgressData = new Progress((uint)ValueTable.Get(10476), (uint)ValueTable.Get(10480), (Progress.ProgressMode)ValueTable.Get(10484));
        }

        public override void Start()
        {
            // Start sets Increment and also reassigns Current from the table, which discards any
            // earlier progress value.
            ProgressData.Increment = (uint)ValueTable.Get(10448);
            ProgressData.Current = (uint)ValueTable.Get(10452);
        }

        public override void Stop()
        {
            // Stop replaces Increment alone, so Current and the reward stay as they were.
            ProgressData.Increment = (uint)ValueTable.Get(10456);
        }
    }
}
