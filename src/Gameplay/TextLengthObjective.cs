/*
 * Sets up an objective that copies a named player counter into its progress increment whenever
 * Start or Stop runs.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class TextLengthObjective : Objective {
public TextLengthObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12336);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12340);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12344), (uint)ValueTable.GetValue(12348));
ProgressData = new Progress((uint)ValueTable.GetValue(12352), (uint)ValueTable.GetValue(12356), (Progress.ProgressMode)ValueTable.GetValue(12360));
}

public override void Start() {
// It uses the same counter key as TextLengthAltObjective, so only the ValueTable entries set in
// the constructor tell the two apart.
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12473));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12473));
}
}}
