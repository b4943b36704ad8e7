using UnityEngine;

namespace Gameplay {
/// <summary>
/// Scales how fast the spawner sends the stacks of a wave; below 1 the gaps get shorter.
/// </summary>
public sealed class SpawnSpeed {
	public float DifficultyLevelModifier = 1f;
}

/// <summary>
/// The power-up card picked for the next round and what it costs.
/// </summary>
public sealed class PowerUpChoice {
	public int Price;

	public void UnSelect() {
		if(LevelManager.Instance.PlayerStats.powerUpSelected == this) {
			LevelManager.Instance.PlayerStats.powerUpSelected = null;
		}
	}
}

public sealed partial class RoundController {
	public SpawnSpeed speedMultiplier = new SpawnSpeed();
	// Nothing chosen yet: the intro shows the gems less a price of nothing.
	public PowerUpChoice powerUpSelected = new PowerUpChoice();

	/// <summary>
	/// A new round keeps the running totals of the stats and clears the round's own counters; the
	/// spawner is let go on the waves set for it.
	/// </summary>
	public void StartNextRound() {
		if(this.stats != null) {
			this.stats.ResetRound();
		}
		this.spawnZombies.Reset();
		this.StartRound();
	}

	/// <summary>
	/// Drops the progress of the level: the round stats start over and no completion is pending.
	/// </summary>
	public void Reset() {
		if(this.stats != null) {
			this.stats.ResetRound();
		}
		this.roundCompleted = false;
		this.transitionStarted = false;
		this.transitionTimer = 0f;
		this.speedMultiplier.DifficultyLevelModifier = 1f;
	}

	private bool HasLivingZombies() {
		return LevelManager.Instance.ProgressTracker.Enemies.Count > 0;
	}

	/// <summary>
	/// Shortens the gaps between spawns by the acceleration step, down to the minimum.
	/// </summary>
	private void ApplyPrimaryScaling() {
		this.speedMultiplier.DifficultyLevelModifier = Mathf.Max(this.speedMultiplier.DifficultyLevelModifier * GameTuning.Acceleration, GameTuning.MinSpeed);
	}

	/// <summary>
	/// Harder waves pay more: each kill reward grows by the ammo growth percentage.
	/// </summary>
	private void ApplySecondaryScaling() {
		int[] rewards = DamageTable.KillRewards;
		for(int index = 0; index < rewards.Length; index += 1) {
			rewards[index] += this.Percentage(rewards[index], Defaults.AmmoGrowthPercent);
		}
	}
}
}
