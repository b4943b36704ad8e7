/*
 * Sets up a time objective from ValueTable entries. Start uses table values for progress, but Stop
 * copies the player's current score into Increment.
 */
using System;

namespace Gameplay
{
    public sealed class TimeObjective : Objective
    {
        public TimeObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10340);
            GroupData = (ObjectiveFlag)ValueTable.Get(10344);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10348), (uint)ValueTable.Get(10352));
            ProgressData = new Progress((uint)ValueTable.Get(10356), (uint)ValueTable.Get(10360), (Progress.ProgressMode)ValueTable.Get(10364));
        }

        public override void Start()
        {
            // Start restores both Increment and Current from the table on each call.
            ProgressData.Increment = (uint)ValueTable.Get(10332);
            ProgressData.Current = (uint)ValueTable.Get(10336);
        }

        public override void Stop()
        {
            // The score is read when Stop runs, so PlayerController.Instance must already exist.
            // Without it, a NullReferenceException is thrown.
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
}
