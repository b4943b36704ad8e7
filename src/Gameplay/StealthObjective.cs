/*
 * Configures a stealth objective whose type, group, reward and progress all come from ValueTable
 * entries. Start and Stop touch only Increment and Current on the Progress object.
 */
using System;

namespace Gameplay
{
    public sealed class StealthObjective : Objective
    {
        public StealthObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10620);
            GroupData = (ObjectiveFlag)ValueTable.Get(10624);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10628), (uint)ValueTable.Get(10632));
            ProgressData = new Progress((uint)ValueTable.Get(10636), (uint)ValueTable.Get(10640), (Progress.ProgressMode)ValueTable.Get(10644));
        }

        public override void Start()
        {
            // Start reloads both Increment and Current from the table, so any previous Current
            // value is replaced.
            ProgressData.Increment = (uint)ValueTable.Get(10608);
            ProgressData.Current = (uint)ValueTable.Get(10612);
        }

        public override void Stop()
        {
            // Stop updates Increment only, and Current and the reward keep their values.
            ProgressData.Increment = (uint)ValueTable.Get(10616);
        }
    }
}
