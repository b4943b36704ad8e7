/*
 * Drives one round of zombie waves, from its start to the move into the next game state.
 * StartRound resets the timers and round stats and unfreezes spawning. UpdateRound advances on
 * Time.deltaTime, so it expects to be called each frame. It watches the kill counters that
 * AddScore feeds, and when the end conditions hold it freezes the spawner and runs a timed
 * transition that grants rewards, reports objectives, saves and changes the game state. ResetWave
 * and CatchUpAndRefresh pick wave segments from the player's score and apply periodic scaling.
 * stats stays null until StartRound or the Stats setter fills it, and AddScore, UpdateRound and
 * AdvanceRound read it directly.
 */
using System;
using static Constants;
using UnityEngine;

namespace Gameplay {
public sealed partial class RoundController {
	/// <summary>
	/// Time spent in the post-round transition; StartRound resets it and UpdateRound compares it
	/// against GameTuning.TransitionDelay.
	/// </summary>
	private Single transitionTimer;
	private SpawnZombies spawnZombies;
	private WavesManager wavesManager;
	private Transform cachedTransform;
	private RoundStats stats;
	/// <summary>
	/// Set once the end conditions in UpdateRound hold; while set, elapsed round time stops
	/// counting and the transition branch runs each frame.
	/// </summary>
	private Boolean roundCompleted;
	private Boolean transitionStarted;
	private WeaponController info;
	/// <summary>
	/// Fixed in the constructor from a named player counter, this picks the smaller or larger
	/// multiplier for kill rewards and the wave bonus.
	/// </summary>
	private Boolean reducedRewards;
	private Boolean isTracking;
	/// <summary>
	/// The spawn manager object must exist in the scene when this runs, because both components are
	/// read from the Find result directly.
	/// </summary>
	public RoundController()
		: base() {
		GameObject spawnManager = GameObject.Find(StringTable.GetString(6420));
		this.spawnZombies = spawnManager.GetComponent<SpawnZombies>();
		this.wavesManager = spawnManager.GetComponent<WavesManager>();
		this.reducedRewards = PlayerController.Instance.GetNamedCounter(StringTable.GetString(7580)) == ValueTable.GetInt(7464);
	}
	public RoundStats Stats {
		get {
			return this.stats;
		}
		set {
			this.stats = value;
		}
	}
	public WeaponController Info {
		get {
			return this.info;
		}
	}
	public Boolean IsTracking {
		get {
			return this.isTracking;
		}
		set {
			this.isTracking = value;
		}
	}
	public void StartRound() {
		if(this.info == null) {
			this.info = new WeaponController();
		}
		this.transitionTimer = ValueTable.GetFloat(7200);
		this.roundCompleted = ValueTable.GetInt(7204) != 0;
		// A reused stats object keeps its counters, and only its total round time is refreshed
		// from the level's waves.
		if(this.stats == null) {
			this.stats = new RoundStats();
		}
		else {
			this.stats.TotalRoundTime = LevelManager.Instance.Waves.GetTotalDuration();
		}
		this.spawnZombies.Unfreeze();
	}
	public void UpdateRound() {
		if(!this.roundCompleted) {
			this.stats.ElapsedRoundTime += Time.deltaTime;
			// The round ends only when the kills counted in SecondaryCounter reach PrimaryCounter,
			// spawning is enabled, the waves manager reports completion, no zombie is alive and
			// lives stay above the table threshold; if any check fails, the round keeps running.
			if(this.stats.SecondaryCounter
			   >= this.stats.PrimaryCounter) {
				if(this.spawnZombies.IsSpawnEnabled) {
					if(this.wavesManager.IsComplete) {
						if(!this.HasLivingZombies()) {
							if(LevelManager.Instance.PlayerHealth.Lives
							   > ValueTable.GetInt(7208)) {
								// Skips the stop and freeze when the spawner is already both
								// frozen and stopped.
								if(!(this.spawnZombies.IsFrozen
								     && this.spawnZombies.IsSpawnStopped)) {
									this.spawnZombies.UpdateSpawnStop();
									this.spawnZombies.Freeze();
								}
								this.roundCompleted = ValueTable.GetInt(7212) != 0;
							}
						}
					}
				}
			}
		}
		if(this.roundCompleted) {
			if(!this.transitionStarted) {
				CheckpointManager.Instance.
					SetMasterVolume(ValueTable.GetFloat(7216));
				// The volume change and the intro effect must fire once per completion, so this flag
				// blocks them on later frames.
				this.transitionStarted = ValueTable.GetInt(7220) != 0;
				LevelManager.Instance.PlayIntroEffect();
			}
			this.transitionTimer += Time.deltaTime;
			// Rewards, the spawner reset, the objective reports and the save all happen before the
			// game state changes.
			if(this.transitionTimer >= GameTuning.TransitionDelay) {
				this.transitionStarted = ValueTable.GetInt(7224) != 0;
				SaveManager.Instance.Player.Health +=
					ValueTable.GetInt(7228);
				// Analytics records whether double score was on for this round before that flag is
				// switched off below.
				AnalyticsManager.Instance.Tracker.Data.
					Muted = LevelManager.Instance.
						DoubleScoreActive;
				if(LevelManager.Instance.DoubleScoreActive) {
					LevelManager.Instance.DoubleScoreActive = ValueTable.GetInt(7232) != 0;
				}
				this.spawnZombies.Reset();
				this.ReportWaveEvents();
				GameData.Instance.Save();
				LevelManager.Instance.ChangeGameState((GameStateType)ValueTable.GetInt(7236));
				// The bonus item is granted only when Score is a multiple of the table value, and
				// reducedRewards chooses the amount.
				if((PlayerController.Instance.Score % ValueTable.GetInt(7240)) == 0) {
					PlayerController.Instance.InventoryCounts[ValueTable.GetInt(7244)] +=
						(this.reducedRewards ? ValueTable.GetInt(7248) : ValueTable.GetInt(7252));
				}
			}
		}
	}
	/// <summary>
	/// Records a kill. It always bumps the counter that UpdateRound compares with PrimaryCounter
	/// and pays the kind's KillRewards entry scaled by the reduced or normal multiplier, but
	/// per-kind stats and objectives change only when counted is true.
	/// </summary>
	public void AddScore(Boolean counted, UInt32 amount,
		ZombieKind kind) {
		this.stats.SecondaryCounter += (UInt32)ValueTable.GetInt(7256);
		PlayerController.Instance.InventoryCounts[ValueTable.GetInt(7260)] +=
			DamageTable.KillRewards[(Int32)kind]
			* (this.reducedRewards
				? ValueTable.GetInt(7264)
				: ValueTable.GetInt(7268));
		LevelManager.Instance.Hud.SetStatText();
		if(counted) {
			this.stats.pageValues[
				(Int32)kind] +=
				(UInt32)ValueTable.GetInt(7272);
			if(this.isTracking) {
				this.TrackKillObjectives(kind);
			}
		}
	}
	public void ResetWave() {
		PlayerController.Instance.AddScore();
		this.ApplyRoundSettings();
	}
	public void CatchUpAndRefresh() {
		this.ApplyMissedScaling();
		this.ApplyRoundSettings();
	}
	/// <summary>
	/// Folds the finished round into the running totals: ComputedScore into Stage, each per-kind
	/// kill value into its weight, PenaltyScore into an inventory slot and BonusScore into
	/// Experience.
	/// </summary>
	public void AdvanceRound() {
		this.stats.Stage +=
			this.stats.ComputedScore;
		for(Int32 index = ValueTable.GetInt(7276); index < this.stats.pageWeights.Length;
		    index += ValueTable.GetInt(7280)) {
			this.stats.pageWeights[index] +=
				this.stats.pageValues[index];
		}
		PlayerController.Instance.InventoryCounts[ValueTable.GetInt(7284)] +=
			this.stats.PenaltyScore;
		PlayerController.Instance.Experience += this.stats.BonusScore;
		if((Int32)LevelManager.Instance.GetGameState() == ValueTable.GetInt(7288)) {
			// This stores a reference to the same stats object, not a copy, so later changes to
			// stats also show through roundStats.
			PlayerController.Instance.roundStats =
				this.stats;
		}
	}
	/// <summary>
	/// Without double score, scores up to the length of CellTable01 index it directly and higher
	/// scores wrap round CellTable02 by modulo, so later waves repeat in a cycle. With double
	/// score, the waves manager picks a segment by weight instead.
	/// </summary>
	private void ApplyRoundSettings() {
		Int32 score = PlayerController.Instance.Score;
		if(!LevelManager.Instance.DoubleScoreActive) {
			if(score <= MatrixTables.CellTable01.Length) {
				this.wavesManager.SetSegments(ref MatrixTables.CellTable01[score
					- ValueTable.GetInt(7300)]);
			} else {
				Int32 tableIndex = ((score
				              - (ValueTable.GetInt(7304) + MatrixTables.CellTable01.Length)) %
				            MatrixTables.CellTable02.Length);
				this.wavesManager.SetSegments(ref MatrixTables.CellTable02
					[tableIndex]);
			}
		} else {
			this.wavesManager.AddSegmentByWeight(score);
		}
		// Scaling fires only at scores a fixed period apart from an offset, with one start score
		// excluded, so difficulty steps up at intervals rather than every wave.
		if(((score - ValueTable.GetInt(7308)) != 0) && (((score - ValueTable.GetInt(7312)) % ValueTable.GetInt(7316)) == 0)) {
			this.ApplyPrimaryScaling();
			this.ApplySecondaryScaling();
			this.ScaleAmmoStock();
		}
	}
	private Single Percentage(Single value, Single percent) {
		return (value * percent) / ValueTable.GetFloat(7320);
	}
	/// <summary>
	/// Integer division drops the remainder, so a small value times the percent can round down to
	/// zero growth.
	/// </summary>
	private Int32 Percentage(Int32 value, Int32 percent) {
		return (value * percent) / ValueTable.GetInt(7324);
	}
	/// <summary>
	/// Each slot grows by a share of its own current value, so repeated calls compound.
	/// </summary>
	private void ScaleAmmoStock() {
		Int32[] ammoStock = PlayerController.Instance.AmmoStock;
		for(Int32 index = ValueTable.GetInt(7336); index < ammoStock.Length; index += ValueTable.GetInt(7340)) {
			ammoStock[index] += this.Percentage(ammoStock[index], Defaults.AmmoGrowthPercent);
		}
	}
	/// <summary>
	/// Repeats the three scaling steps a number of times that grows linearly with Score, so a round
	/// reached at a higher score starts with more scaling already applied.
	/// </summary>
	private void ApplyMissedScaling() {
		for(Int32 count = ((PlayerController.Instance.Score - ValueTable.GetInt(7344))
		                 / ValueTable.GetInt(7348)), index = ValueTable.GetInt(7352); index < count; index += ValueTable.GetInt(7356)) {
			this.ApplyPrimaryScaling();
			this.ApplySecondaryScaling();
			this.ScaleAmmoStock();
		}
	}
	/// <summary>
	/// Kinds are shifted by a table offset; three of the shifted values feed fixed objective
	/// increments, and any other kind adds nothing.
	/// </summary>
	private void TrackKillObjectives(ZombieKind kind) {
		switch((Int32)kind - ValueTable.GetInt(7360)) {
			case 0:
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7364), (UInt32)ValueTable.GetInt(7368));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7372), (UInt32)ValueTable.GetInt(7376));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7380), (UInt32)ValueTable.GetInt(7384));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7388), (UInt32)ValueTable.GetInt(7392));
				break;
			case 2:
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7396), (UInt32)ValueTable.GetInt(7400));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7404), (UInt32)ValueTable.GetInt(7408));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7412), (UInt32)ValueTable.GetInt(7416));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7420), (UInt32)ValueTable.GetInt(7424));
				break;
			case 1:
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7428), (UInt32)ValueTable.GetInt(7432));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7436), (UInt32)ValueTable.GetInt(7440));
				GameData.Instance.IncreaseObjectives(
					(ObjectiveType)ValueTable.GetInt(7444), (UInt32)ValueTable.GetInt(7448));
				break;
		}
	}
	/// <summary>
	/// Reports the end of the round: a flag tagged with the current Score, then the spawned and
	/// completed counts from GameData as objective progress.
	/// </summary>
	private void ReportWaveEvents() {
		GameData.Instance.AwardFlag(
			(ObjectiveFlag)ValueTable.GetInt(7452), (UInt32)PlayerController.Instance.Score);
		GameData.Instance.IncreaseObjectives(
			(ObjectiveType)ValueTable.GetInt(7456),
			GameData.Instance.GetSpawnedCount());
		GameData.Instance.IncreaseObjectives(
			(ObjectiveType)ValueTable.GetInt(7460),
			GameData.Instance.GetCompletedCount());
	}
}
}
