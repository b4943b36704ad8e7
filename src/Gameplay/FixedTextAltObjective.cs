/*
 * Sets up an objective whose progress increment is a named player counter read from
 * PlayerController.Instance at Start and Stop. It reads the same StringTable key as
 * FixedTextObjective and differs only in the ValueTable entries behind its type, group, reward and
 * progress settings.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class FixedTextAltObjective : Objective {
public FixedTextAltObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12476);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12480);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12484), (uint)ValueTable.GetValue(12488));
ProgressData = new Progress((uint)ValueTable.GetValue(12492), (uint)ValueTable.GetValue(12496), (Progress.ProgressMode)ValueTable.GetValue(12500));
}

public override void Start() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397));
}
}}
