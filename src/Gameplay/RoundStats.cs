/*
 * Tracks statistics for one round and turns them into scores. ResetRound clears the counters, page
 * values and timing, and takes the round's total duration from the level's waves. Gameplay code
 * then feeds in samples, window time and frame outcomes through the add and record methods.
 * Efficiency blends those three ratios, Progress measures how far elapsed time has run past the
 * total, and the three score properties combine both with page values and player state. The arrays
 * must exist before ResetRound runs, which is the order the constructor uses.
 */
namespace Gameplay
{
	public sealed class RoundStats
	{
		private uint primaryCounter;

		private uint secondaryCounter;

		private uint sampleCount;

		private uint sampleTotal;

		private float windowLength;

		private float windowElapsed;

		private int frameCount;

		private int frameScore;

		private int stage;

		private bool bonusActive;

		public uint[] pageWeights;

		public uint[] pageValues;

		private float elapsedRoundTime;

		private float totalRoundTime;

		public RoundStats()
		{
			// bonusActive is read from the table here, but ResetRound, called two lines later,
			// overwrites it from the player's rank.
			bonusActive = ValueTable.GetInt(7684) != 0;
			// InitArrays must come first because ResetRound writes into pageValues and would hit a
			// null array otherwise.
			InitArrays();
			ResetRound();
		}

		private float ProgressValue
		{
			get
			{
				// In the table-selected game state, progress is a fixed table value. Otherwise the
				// time past TotalRoundTime is clamped between a table lower bound and
				// OvertimeLimit, then divided by OvertimeLimit, so the subtracted share never
				// exceeds one. If OvertimeLimit were 10 and the round ran 4 seconds over, 0.4
				// would be subtracted, given a lower bound below 4.
				if ((int)LevelManager.Instance.GetGameState() == ValueTable.GetInt(7468))
				{
					return ValueTable.GetFloat(7472);
				}
				return ValueTable.GetFloat(7476) - UnityEngine.Mathf.Min(UnityEngine.Mathf.Max(ElapsedRoundTime - TotalRoundTime, ValueTable.GetFloat(7480)), DamageTable.OvertimeLimit) / DamageTable.OvertimeLimit;
			}
		}

		public float Progress
		{
			get { return ProgressValue; }
		}

		public int Stage
		{
			get { return stage; }
			set { stage = value; }
		}

		public int ComputedScore
		{
			get
			{
				int score = ValueTable.GetInt(7484);
				// Each page value is weighted by the ammo stock at the same index, so AmmoStock
				// must be at least as long as pageValues. The product is formed in 64 bits and
				// then cut to int.
				for (int i = ValueTable.GetInt(7488); i < pageValues.Length; i += ValueTable.GetInt(7492))
				{
					score += (int)((long)pageValues[i] * PlayerController.Instance.AmmoStock[i]);
				}
				score += (int)(ProgressValue * DamageTable.ProgressScoreFactor);
				score += (int)(Efficiency * DamageTable.EfficiencyScoreFactor);
				// Both multipliers can apply in turn, so when the named counter matches and
				// vibration is on, the sum is scaled by their product.
				if (PlayerController.Instance.GetNamedCounter(StringTable.GetString(7593)) == ValueTable.GetInt(7496))
				{
					score *= ValueTable.GetInt(7500);
				}
				if (PlayerController.Instance.VibrationEnabled)
				{
					score *= LayerIds.WallLayer;
				}
				return score;
			}
		}

		public int BonusScore
		{
			get
			{
				int score = ValueTable.GetInt(7504);
				// When the flag set in ResetRound is off, only the table's base score is returned.
				if (!bonusActive)
				{
					return score;
				}
				for (int i = ValueTable.GetInt(7508); i < pageValues.Length; i += ValueTable.GetInt(7512))
				{
					score += (int)((long)pageValues[i] * DamageTable.BonusPageWeights[i]);
				}
				score += (int)(ProgressValue * DamageTable.BonusProgressFactor);
				score += (int)(Efficiency * DamageTable.BonusEfficiencyFactor);
				return score;
			}
		}

		public int PenaltyScore
		{
			get
			{
				int score = ValueTable.GetInt(7516);
				score += (int)(ProgressValue * DamageTable.PenaltyProgressFactor);
				score += (int)(Efficiency * DamageTable.PenaltyEfficiencyFactor);
				if (PlayerController.Instance.GetNamedCounter(StringTable.GetString(7580)) == ValueTable.GetInt(7520))
				{
					score *= ValueTable.GetInt(7524);
				}
				if (PlayerController.Instance.NotificationsEnabled)
				{
					score *= LayerIds.PickupLayer;
				}
				return score;
			}
		}

		public uint PrimaryCounter
		{
			get { return primaryCounter; }
			set { primaryCounter = value; }
		}

		public uint SecondaryCounter
		{
			get { return secondaryCounter; }
			set { secondaryCounter = value; }
		}

		public float ElapsedRoundTime
		{
			get { return elapsedRoundTime; }
			set { elapsedRoundTime = value; }
		}

		public float TotalRoundTime
		{
			get { return totalRoundTime; }
			set { totalRoundTime = value; }
		}

		public float Efficiency
		{
			get
			{
				// Each ratio falls back to a table value when its count or length is empty, so
				// none of these divisions runs on an empty denominator.
				float sampleRatio = (sampleCount == 0u) ? ValueTable.GetFloat(7528) : ((float)sampleTotal / (float)sampleCount);
				float windowRatio = (windowLength == ValueTable.GetFloat(7532)) ? ValueTable.GetFloat(7536) : (windowElapsed / windowLength);
				float frameRatio = (frameCount == 0) ? ValueTable.GetFloat(7540) : ((float)frameScore / (float)frameCount);
				// A ratio equal to its table value contributes a table weight to the divisor
				// instead of the configured weight.
				float sampleWeight = (sampleRatio == ValueTable.GetFloat(7544)) ? ValueTable.GetFloat(7548) : DamageTable.SampleWeight;
				float frameWeight = (frameRatio == ValueTable.GetFloat(7552)) ? ValueTable.GetFloat(7556) : DamageTable.FrameWeight;
				float windowWeight = (windowRatio == ValueTable.GetFloat(7560)) ? ValueTable.GetFloat(7564) : (ValueTable.GetFloat(7568) - DamageTable.SampleWeight - DamageTable.FrameWeight);
				float totalWeight = sampleWeight + frameWeight + windowWeight;
				// When the summed weight equals the table's value, a table result is returned
				// instead of dividing.
				if (totalWeight == ValueTable.GetFloat(7572))
				{
					return ValueTable.GetFloat(7576);
				}
				return (sampleRatio * DamageTable.SampleWeight + frameRatio * DamageTable.FrameWeight + windowRatio * (ValueTable.GetFloat(7580) - DamageTable.SampleWeight - DamageTable.FrameWeight)) / totalWeight;
			}
		}

		public void ResetRound()
		{
			// The bonus flag comes from comparing the player's rank with a table value.
			// PlayerController.Instance is used without a check here, while LevelManager is
			// checked below.
			bonusActive = (((int)PlayerController.Instance.Rank == ValueTable.GetInt(7584)) ? 1 : 0) == ValueTable.GetInt(7588);
			primaryCounter = (uint)ValueTable.GetInt(7592);
			secondaryCounter = (uint)ValueTable.GetInt(7596);
			for (int i = ValueTable.GetInt(7600); i < pageValues.Length; i += ValueTable.GetInt(7608))
			{
				pageValues[i] = (uint)ValueTable.GetInt(7604);
			}
			// Without a level manager, TotalRoundTime keeps whatever value it held before.
			if (LevelManager.Instance != null)
			{
				TotalRoundTime = LevelManager.Instance.Waves.GetTotalDuration();
			}
			ElapsedRoundTime = ValueTable.GetFloat(7612);
			sampleCount = (uint)ValueTable.GetInt(7616);
			sampleTotal = (uint)ValueTable.GetInt(7620);
			windowLength = ValueTable.GetFloat(7624);
			windowElapsed = ValueTable.GetFloat(7628);
			frameCount = ValueTable.GetInt(7632);
			frameScore = ValueTable.GetInt(7636);
		}

		public void IncrementSampleCount()
		{
			sampleCount += (uint)ValueTable.GetInt(7640);
		}

		public void AddSampleTotal()
		{
			sampleTotal += (uint)ValueTable.GetInt(7644);
		}

		public void AddWindowLength(float amount)
		{
			windowLength += amount;
		}

		public void AddWindowElapsed(float amount)
		{
			windowElapsed += amount;
		}

		public void RecordFrame(bool success)
		{
			// Every call adds to frameCount, and frameScore gains one of two table increments
			// depending on the outcome, so frameRatio in Efficiency is the average score per
			// frame.
			frameCount += ValueTable.GetInt(7648);
			frameScore += success ? ValueTable.GetInt(7652) : ValueTable.GetInt(7656);
		}

		private void InitArrays()
		{
			// The two arrays are sized from separate table entries. Only pageWeights is filled
			// here; pageValues is left for ResetRound.
			pageValues = new uint[ValueTable.GetInt(7660)];
			pageWeights = new uint[ValueTable.GetInt(7664)];
			for (int i = ValueTable.GetInt(7668); i < pageWeights.Length; i += ValueTable.GetInt(7676))
			{
				pageWeights[i] = (uint)ValueTable.GetInt(7672);
			}
			Stage = ValueTable.GetInt(7680);
		}
	}
}
