/*
 * Configures a collect objective from ValueTable entries at construction, then has Start and Stop
 * adjust only the fields of the Progress object created there.
 */
using System;

namespace Gameplay
{
    public sealed class CollectObjective : Objective
    {
        public CollectObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10500);
            GroupData = (ObjectiveFlag)ValueTable.Get(10504);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10508), (uint)ValueTable.Get(10512));
            ProgressData = new Progress((uint)ValueTable.Get(10516), (uint)ValueTable.Get(10520), (Progress.ProgressMode)ValueTable.Get(10524));
        }

        public override void Start()
        {
            // Start reloads Increment and Current from the table each time it runs, so repeated
            // starts give Current the same starting value.
            ProgressData.Increment = (uint)ValueTable.Get(10488);
            ProgressData.Current = (uint)ValueTable.Get(10492);
        }

        public override void Stop()
        {
            // Only Increment is replaced here, and Current stays as progress left it.
            ProgressData.Increment = (uint)ValueTable.Get(10496);
        }
    }
}
