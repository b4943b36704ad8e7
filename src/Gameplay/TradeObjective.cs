/*
 * Builds a trade objective whose type, group, reward and progress come from ValueTable entries,
 * with Start and Stop each overwriting only that Progress object's Increment.
 */
using System;

namespace Gameplay
{
    public sealed class TradeObjective : Objective
    {
        public TradeObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10732);
            GroupData = (ObjectiveFlag)ValueTable.Get(10736);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10740), (uint)ValueTable.Get(10744));
            ProgressData = new Progress((uint)ValueTable.Get(10748), (uint)ValueTable.Get(10752), (Progress.ProgressMode)ValueTable.Get(10756));
        }

        public override void Start()
        {
            // Start changes only Increment. Current keeps whatever it already holds instead of
            // being reloaded, as it is in most other objectives.
            ProgressData.Increment = (uint)ValueTable.Get(10724);
        }

        public override void Stop()
        {
            // Stop writes a second table entry into Increment, replacing the value Start set.
            ProgressData.Increment = (uint)ValueTable.Get(10728);
        }
    }
}
