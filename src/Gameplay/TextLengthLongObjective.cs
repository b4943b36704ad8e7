/*
 * Sets up an objective whose progress increment copies a named player counter from
 * PlayerController.Instance at both Start and Stop. TextLengthShortObjective reads the same
 * StringTable key, so the two move together and differ only in their ValueTable-driven settings.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class TextLengthLongObjective : Objective {
public TextLengthLongObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12420);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12424);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12428), (uint)ValueTable.GetValue(12432));
ProgressData = new Progress((uint)ValueTable.GetValue(12436), (uint)ValueTable.GetValue(12440), (Progress.ProgressMode)ValueTable.GetValue(12444));
}

public override void Start() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12437));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(12437));
}
}}
