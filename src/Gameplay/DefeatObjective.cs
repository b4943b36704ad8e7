/*
 * Sets up a defeat objective from ValueTable entries at construction. Start and Stop then change
 * only the Increment and Current fields of the Progress object created there.
 */
using System;

namespace Gameplay
{
    public sealed class DefeatObjective : Objective
    {
        public DefeatObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10540);
            GroupData = (ObjectiveFlag)ValueTable.Get(10544);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10548), (uint)ValueTable.Get(10552));
            ProgressData = new Progress((uint)ValueTable.Get(10556), (uint)ValueTable.Get(10560), (Progress.ProgressMode)ValueTable.Get(10564));
        }

        public override void Start()
        {
            // Increment and Current both come from the table, so each call to Start restores the
            // same starting progress.
            ProgressData.Increment = (uint)ValueTable.Get(10528);
            ProgressData.Current = (uint)ValueTable.Get(10532);
        }

        public override void Stop()
        {
            // Stop swaps Increment for another table value and leaves Current as it is.
            ProgressData.Increment = (uint)ValueTable.Get(10536);
        }
    }
}
