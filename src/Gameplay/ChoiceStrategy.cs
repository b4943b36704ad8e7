using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
	// Choice strategies
	public abstract class ChoiceStrategy : System.IDisposable
	{
		protected float stepSize;

		// Check when to apply a step
		// Returns true if a step should be applied
		// Sets the step amount to apply
		public abstract bool TryDecide(ref float step);
		
		// Called to prepare the strategy to be used
		// Called right after creation
		public abstract void Setup();
		
		protected BalanceSettings.FireOrientation stateRef = (BalanceSettings.FireOrientation)ValueTable.GetInt(14536);
		
		public BalanceSettings.FireOrientation State
		{
			get {
				return stateRef;
			}
		}
		
		public float StepSize
		{
			get {
				return stepSize;
			}
		}
		
		// Called when no tracking is needed anymore
		// Gives a chance to dispose of aux structures
		// Called right before destruction
		public virtual void Dispose()	{}
	}
	
	// Decision depending on the distance of the recent positions from the level center
	public sealed class TrailDirectionChoice : ChoiceStrategy
	{
		private List<Vector2> lastPositions;
		
		private float mindist = BalanceSettings.MissileStats.MissileRange;
		private float maxdist = BalanceSettings.MissileStats.MissileCooldown;
		private int nTrackPositions = BalanceSettings.MissileStats.MissileBurstCount;
		private Vector2 nowPos = Vector2.zero;
		
		public TrailDirectionChoice() : base()
		{
			stateRef = (BalanceSettings.FireOrientation)ValueTable.GetInt(14604);
			stepSize = BalanceSettings.MissileStats.MissileSpeed;
		}
		
		public override void Setup ()
		{
			lastPositions = new List<Vector2>();
			nowPos = LevelManager.Instance.LevelCenter;
		}
		
		public override bool TryDecide(ref float step)
		{
			bool b = false;
			float dist = 0;
			
			int in_range = 0;
			int near_range = 0;
			int far_range = 0;
			
			step = 0;
			
			// Decides nothing until the history holds exactly nTrackPositions samples, so it
			// returns false with a zero step while samples are still being collected.
			if (lastPositions.Count == nTrackPositions) {
				for(int i=0; i<lastPositions.Count; i++) {
					dist = Vector2.Distance(nowPos, lastPositions[i]);
					
					// Each sample counts in one band only: up to mindist, above mindist up to
					// maxdist, or beyond maxdist.
					if (dist <= mindist) {
						in_range += 1;
					} else if ((dist > mindist) && (dist <= maxdist)) {
						near_range += 1;
					} else {
						far_range += 1;
					}
				}
				
				// In-range must strictly beat both other bands to step up; ties fall through, so 2
				// in, 2 near, 1 far counts as near and applies no step.
				if (in_range > near_range && in_range > far_range) {
					b = true;
					step = stepSize;
				} else if (near_range >= in_range && near_range >= far_range) {
					b = false;
					step = 0;
				} else {
					b = true;
					step = -stepSize;
				}
			}
			
			return b;
		}
		
		// Stores a position, returns true when enough positions are tracked
		public bool AddSample(Vector2 p)
		{
			lastPositions.Add(p);
			
			// Keeps a sliding window: only the oldest sample is dropped, so the list never grows
			// past nTrackPositions.
			if (lastPositions.Count > nTrackPositions) {
				lastPositions.RemoveAt(0);
			}
			
			return (lastPositions.Count == nTrackPositions);
		}
		
		/// <summary>
		/// After this the strategy cannot be used again; AddSample, TryDecide and ResetHistory
		/// would fail on the null list.
		/// </summary>
		public override void Dispose ()
		{
			lastPositions.Clear();
			lastPositions = null;
		}
		
		/// <summary>
		/// Clears the window so the next decision waits for a full set of fresh samples.
		/// </summary>
		public void ResetHistory()
		{
			lastPositions.Clear();
		}
	}
	
	// Decision depending on the number of tracked objects
	public sealed class ObjectCountChoice : ChoiceStrategy
	{
		private List<GameObject> trackedObjects;
		private int stepUpCount = BalanceSettings.ShotStats.ShotPriority;
		private int stepDownCount = BalanceSettings.ShotStats.ShotCount;

		public ObjectCountChoice() : base()
		{
			stateRef = (BalanceSettings.FireOrientation)ValueTable.GetInt(14628);
			stepSize = BalanceSettings.ShotStats.ShotSpeed;
		}
		
		public override void Setup ()
		{
			// Shares the tracker's own list rather than copying it, so counts follow later changes
			// to that list.
			trackedObjects = LevelManager.Instance.ProgressTracker.Enemies;
		}
		
		public override bool TryDecide(ref float step)
		{
			bool b = false;
			
			// Below the threshold no decision is made and step is left untouched, not
			// zeroed.
			if (trackedObjects.Count > ValueTable.GetInt(14612)) {
				// The upper bound is checked first, so if the two limits overlap a step up wins.
				if (trackedObjects.Count >= stepUpCount) {
					b = true;
					step = stepSize;
				} else if (trackedObjects.Count <= stepDownCount) {
					b = true;
					step = -stepSize;
				} else {
					step = 0;
				}
			}

			return b;
		}
	}
}
