/*
 * Sets up a build objective whose type, group, reward and progress settings all come from
 * ValueTable entries read when the object is constructed. Start and Stop later change only the
 * Progress object built here.
 */
using System;

namespace Gameplay
{
    public sealed class BuildObjective : Objective
    {
        public BuildObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10660);
            GroupData = (ObjectiveFlag)ValueTable.Get(10664);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10668), (uint)ValueTable.Get(10672));
            ProgressData = new Progress((uint)ValueTable.Get(10676), (uint)ValueTable.Get(10680), (Progress.ProgressMode)ValueTable.Get(10684));
        }

        public override void Start()
        {
            // Both Increment and Current are reassigned from table entries on every call, so
            // starting again puts Current back to that table value.
            ProgressData.Increment = (uint)ValueTable.Get(10648);
            ProgressData.Current = (uint)ValueTable.Get(10652);
        }

        public override void Stop()
        {
            // Stop changes only Increment, so Current and the reward keep what they held.
            ProgressData.Increment = (uint)ValueTable.Get(10656);
        }
    }
}
