/*
 * Sets up an objective that copies a named player counter from PlayerController.Instance into its
 * progress increment at both Start and Stop.
 */
using UnityEngine;
using System;
using static Constants;

namespace Gameplay {
public sealed class FixedTextObjective : Objective {
public FixedTextObjective() {
TypeData = (ObjectiveType)ValueTable.GetValue(12448);
GroupData = (ObjectiveFlag)ValueTable.GetValue(12452);
RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12456), (uint)ValueTable.GetValue(12460));
ProgressData = new Progress((uint)ValueTable.GetValue(12464), (uint)ValueTable.GetValue(12468), (Progress.ProgressMode)ValueTable.GetValue(12472));
}

/// <summary>
/// The assignment replaces the increment rather than adding to it, so after Start or Stop the
/// increment equals the counter's reading at that moment.
/// </summary>
public override void Start() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397));
}
public override void Stop() {
ProgressData.Increment = (uint)PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397));
}
}}
