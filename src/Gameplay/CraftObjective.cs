/*
 * Builds a craft objective with type, group, reward and progress taken from ValueTable entries,
 * while Start and Stop each overwrite only the Increment of that Progress object.
 */
using System;

namespace Gameplay
{
    public sealed class CraftObjective : Objective
    {
        public CraftObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10696);
            GroupData = (ObjectiveFlag)ValueTable.Get(10700);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10704), (uint)ValueTable.Get(10708));
            ProgressData = new Progress((uint)ValueTable.Get(10712), (uint)ValueTable.Get(10716), (Progress.ProgressMode)ValueTable.Get(10720));
        }

        public override void Start()
        {
            // Unlike most objectives, Start leaves Current untouched, so it keeps whatever value
            // it already holds rather than being reloaded from the table.
            ProgressData.Increment = (uint)ValueTable.Get(10688);
        }

        public override void Stop()
        {
            // Stop writes a different table entry to Increment, replacing the one Start set.
            ProgressData.Increment = (uint)ValueTable.Get(10692);
        }
    }
}
