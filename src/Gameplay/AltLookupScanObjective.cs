/*
 * Sets up a progress objective whose value is how many named player counters read above a
 * threshold from ValueTable. The constructor fixes type, group, reward and progress settings.
 * Start and Stop both recount through PlayerController.Instance and overwrite the progress
 * increment with the result.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class AltLookupScanObjective : Objective {
public AltLookupScanObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12280);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12284);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12288), (uint)ValueTable.GetValue(12292));
ProgressData = new Progress((uint)ValueTable.GetValue(12296), (uint)ValueTable.GetValue(12300), (Progress.ProgressMode)ValueTable.GetValue(12304));
}

private int CountCountersAboveThreshold() {
string[] names = new string[ValueTable.GetValue(12240)];
names[ValueTable.GetValue(12244)] = StringTable.GetString(12580);
names[ValueTable.GetValue(12248)] = StringTable.GetString(248);
names[ValueTable.GetValue(12252)] = StringTable.GetString(6012);
names[ValueTable.GetValue(12256)] = StringTable.GetString(6034);
int count = ValueTable.GetValue(12260);
// Only the result of the comparison is used, so a counter far above the threshold adds the same
// table step as one just above it.
for (int i = ValueTable.GetValue(12264); i < names.Length; i += ValueTable.GetValue(12276)) if (PlayerController.Instance.GetNamedCounter(names[i]) > ValueTable.GetValue(12268)) count += ValueTable.GetValue(12272);
return count;
}

public override void Start() {
ProgressData.Increment = (uint)CountCountersAboveThreshold();
}
public override void Stop() {
ProgressData.Increment = (uint)CountCountersAboveThreshold();
}
}}
