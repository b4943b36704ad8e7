/*
 * Sets up an objective that counts how many named player counters exceed a ValueTable threshold
 * and stores that count as its progress increment. The names are filled in from StringTable, and
 * each counter is read through PlayerController.Instance. Start and Stop both recount, so the
 * increment follows the latest counter values.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class LookupScanObjective : Objective {
public LookupScanObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12212);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12216);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12220), (uint)ValueTable.GetValue(12224));
ProgressData = new Progress((uint)ValueTable.GetValue(12228), (uint)ValueTable.GetValue(12232), (Progress.ProgressMode)ValueTable.GetValue(12236));
}

/// <summary>
/// Counts how many of the four named counters are above the threshold, giving at most one step per
/// counter, however high that counter is.
/// </summary>
private int CountCountersAboveThreshold() {
// The array length, slot indexes, starting count, loop start and loop step all come from
// ValueTable. They must agree with one another for every filled slot to be visited once.
string[] names = new string[ValueTable.GetValue(12172)];
names[ValueTable.GetValue(12176)] = StringTable.GetString(12580);
names[ValueTable.GetValue(12180)] = StringTable.GetString(248);
names[ValueTable.GetValue(12184)] = StringTable.GetString(6012);
names[ValueTable.GetValue(12188)] = StringTable.GetString(6034);
int count = ValueTable.GetValue(12192);
for (int i = ValueTable.GetValue(12196); i < names.Length; i += ValueTable.GetValue(12208)) if (PlayerController.Instance.GetNamedCounter(names[i]) > ValueTable.GetValue(12200)) count += ValueTable.GetValue(12204);
return count;
}

public override void Start() {
ProgressData.Increment = (uint)CountCountersAboveThreshold();
}
public override void Stop() {
ProgressData.Increment = (uint)CountCountersAboveThreshold();
}
}}
