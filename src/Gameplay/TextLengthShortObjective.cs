/*
 * Sets up an objective whose progress increment is refreshed from a named player counter at Start
 * and Stop, with type, group, reward and progress settings read from ValueTable.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class TextLengthShortObjective : Objective {
public TextLengthShortObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12392);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12396);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12400), (uint)ValueTable.GetValue(12404));
ProgressData = new Progress((uint)ValueTable.GetValue(12408), (uint)ValueTable.GetValue(12412), (Progress.ProgressMode)ValueTable.GetValue(12416));
}

public override void Start() {
// The value is overwritten rather than added to, so calling Start and then Stop leaves the same
// value if the counter has not changed in between.
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12437));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12437));
}
}}
