/*
 * Sets up an objective whose progress increment is a named player counter read at Start and Stop.
 * TextLengthObjective reads the same StringTable key and differs only in the ValueTable entries
 * behind its type, group, reward and progress settings.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class TextLengthAltObjective : Objective {
public TextLengthAltObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12364);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12368);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12372), (uint)ValueTable.GetValue(12376));
ProgressData = new Progress((uint)ValueTable.GetValue(12380), (uint)ValueTable.GetValue(12384), (Progress.ProgressMode)ValueTable.GetValue(12388));
}

public override void Start() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12473));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12473));
}
}}
