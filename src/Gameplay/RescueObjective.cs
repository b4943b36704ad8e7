/*
 * Defines a rescue objective configured entirely from ValueTable entries at construction, with
 * Start and Stop changing only the Progress object's Increment and Current.
 */
using System;

namespace Gameplay
{
    public sealed class RescueObjective : Objective
    {
        public RescueObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10380);
            GroupData = (ObjectiveFlag)ValueTable.Get(10384);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10388), (uint)ValueTable.Get(10392));
            ProgressData = new Progress((uint)ValueTable.Get(10396), (uint)ValueTable.Get(10400), (Progress.ProgressMode)ValueTable.Get(10404));
        }

        public override void Start()
        {
            // Both fields are reloaded from the table on each call, so restarting puts Current
            // back to the same table value.
            ProgressData.Increment = (uint)ValueTable.Get(10368);
            ProgressData.Current = (uint)ValueTable.Get(10372);
        }

        public override void Stop()
        {
            // Stop writes only Increment, and Current keeps its accumulated value.
            ProgressData.Increment = (uint)ValueTable.Get(10376);
        }
    }
}
