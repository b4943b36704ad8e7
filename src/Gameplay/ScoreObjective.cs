/*
 * Sets up a score objective from ValueTable entries. Start uses table values for progress, while
 * Stop instead takes Increment from the player's live score.
 */
using System;

namespace Gameplay
{
    public sealed class ScoreObjective : Objective
    {
        public ScoreObjective ()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10304);
            GroupData = (ObjectiveFlag)ValueTable.Get(10308);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10312), (uint)ValueTable.Get(10316));
            ProgressData = new Progress((uint)ValueTable.Get(10320), (uint)ValueTable.Get(10324), (Progress.ProgressMode)ValueTable.Get(10328));
        }

        public override void Start()
        {
            // Increment and Current are reset from table entries on every Start.
            ProgressData.Increment = (uint)ValueTable.Get(10296);
            ProgressData.Current = (uint)ValueTable.Get(10300);
        }

        public override void Stop()
        {
            // Reads the score at the moment Stop runs, so PlayerController.Instance must be set by
            // then. Otherwise this line throws a NullReferenceException.
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
}
