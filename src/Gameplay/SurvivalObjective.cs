/*
 * Creates a survival objective with type, group, reward and progress read from ValueTable entries
 * at construction. Start and Stop then modify only that Progress object's Increment and Current.
 */
using System;

namespace Gameplay
{
    public sealed class SurvivalObjective : Objective
    {
        public SurvivalObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10420);
            GroupData = (ObjectiveFlag)ValueTable.Get(10424);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10428), (uint)ValueTable.Get(10432));
            ProgressData = new Progress((uint)ValueTable.Get(10436), (uint)ValueTable.Get(10440), (Progress.ProgressMode)ValueTable.Get(10444));
        }

        public override void Start()
        {
            // Every call to Start takes Increment and Current from fixed table entries, resetting
            // Current to the same value each time.
            ProgressData.Increment = (uint)ValueTable.Get(10408);
            ProgressData.Current = (uint)ValueTable.Get(10412);
        }

        public override void Stop()
        {
            // Stop replaces Increment from a separate table entry and leaves Current as it stands.
            ProgressData.Increment = (uint)ValueTable.Get(10416);
        }
    }
}
