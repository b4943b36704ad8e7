/*
 * Sets up an objective whose progress increment is GameData's completed count, refreshed at both
 * Start and Stop.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class FixedValueObjective : Objective {
public FixedValueObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12144);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12148);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12152), (uint)ValueTable.GetValue(12156));
// The second Progress value is the GameData entry count minus a ValueTable value, so
// GameData.Instance must exist at construction. For example, 10 entries minus 1 gives 9.
ProgressData = new Progress((uint)ValueTable.GetValue(12160), (uint)(GameData.Instance.Entries.Length - ValueTable.GetValue(12164)), (Progress.ProgressMode)ValueTable.GetValue(12168));
}

public override void Start() {
ProgressData.Increment = GameData.Instance.GetCompletedCount();
}
public override void Stop() {
ProgressData.Increment = GameData.Instance.GetCompletedCount();
}
}}
