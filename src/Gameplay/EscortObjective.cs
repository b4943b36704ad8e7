/*
 * Configures an escort objective whose type, group, reward and progress are read from ValueTable
 * entries. Start and Stop adjust only the resulting Progress object's fields.
 */
using System;

namespace Gameplay
{
    public sealed class EscortObjective : Objective
    {
        public EscortObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10580);
            GroupData = (ObjectiveFlag)ValueTable.Get(10584);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10588), (uint)ValueTable.Get(10592));
            ProgressData = new Progress((uint)ValueTable.Get(10596), (uint)ValueTable.Get(10600), (Progress.ProgressMode)ValueTable.Get(10604));
        }

        public override void Start()
        {
            // Each Start reloads Increment and Current from fixed table entries, so a restart
            // begins from the same Current value.
            ProgressData.Increment = (uint)ValueTable.Get(10568);
            ProgressData.Current = (uint)ValueTable.Get(10572);
        }

        public override void Stop()
        {
            // Only Increment changes on Stop, and accumulated Current is kept.
            ProgressData.Increment = (uint)ValueTable.Get(10576);
        }
    }
}
