/*
 * Sets up an objective whose progress increment is copied from GameData.Instance.GetComputedValue
 * at both Start and Stop, so the later call sets the value. Type, group, reward and progress
 * settings all come from ValueTable.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class ComputedValueObjective : Objective {
public ComputedValueObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12308);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12312);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12316), (uint)ValueTable.GetValue(12320));
ProgressData = new Progress((uint)ValueTable.GetValue(12324), (uint)ValueTable.GetValue(12328), (Progress.ProgressMode)ValueTable.GetValue(12332));
}

public override void Start() {
ProgressData.Increment = GameData.Instance.GetComputedValue();
}
public override void Stop() {
ProgressData.Increment = GameData.Instance.GetComputedValue();
}
}}
