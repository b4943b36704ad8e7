/*
 * Builds a list of PowerUpCycle segments and steps through it; each segment is a randomly chosen
 * entry from a MatrixTables table picked by WaveKind. SetSegments or AddSegmentByWeight must be
 * called first. Both clear the list, reset the started and ended flags and point currentWave at
 * the first segment. UpdateSegment is then polled, alternating between asking the current segment
 * to advance and moving to the next one, until the last segment has started and ended is set.
 * GetTotalDuration sums the value every segment reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class WavesManager : MonoBehaviour
{
	#region Methods
	/// <summary>
	/// Returns the live list, so changes a caller makes to it alter the segments this manager steps
	/// through.
	/// </summary>
	public List<PowerUpCycle> Segments
	{
		get { return waves; }
	}

	public PowerUpCycle CurrentSegment
	{
		get { return currentWave; }
	}

	public bool IsComplete
	{
		get { return ended; }
	}

	/// <summary>
	/// Stays true after the final segment starts, because UpdateSegment does not clear started when
	/// it sets ended.
	/// </summary>
	public bool IsActive
	{
		get { return started; }
	}

	void Start()
	{

	}

	/// <summary>
	/// Adds one segment per element, in array order, and only reads the ref parameter. An empty
	/// array leaves the list empty, and the lookup of index 0 then throws.
	/// </summary>
	public void SetSegments(ref WaveKind[] waves)
	{
		// The parameter shares the field's name, so this.waves is needed to reach the list.
		this.waves.Clear();
		ended = false;
		started = false;
		for (int i = 0; i < waves.Length; i += 1)
		{
			AddWave(waves[i]);
		}
		indexWave = 0;
		currentWave = this.waves[indexWave];
	}

	/// <summary>
	/// Always builds a single segment, using the first threshold the attacker count does not
	/// exceed. For example, a count equal to Defaults.AttackerThreeCl picks MatrixTable01, and any
	/// count above Defaults.AttackerLotsDisc picks MatrixTable06.
	/// </summary>
	public void AddSegmentByWeight(int attackerAtScene)
	{
		waves.Clear();
		ended = false;
		started = false;
		if (attackerAtScene <= Defaults.AttackerThreeCl)
		{
			AddWave(WaveKind.MatrixTable01);
		}
		else if (attackerAtScene <= Defaults.AttackerFragAndBoom)
		{
			AddWave(WaveKind.MatrixTable02);
		}
		else if (attackerAtScene <= Defaults.AttackerLittleCreeps)
		{
			AddWave(WaveKind.MatrixTable03);
		}
		else if (attackerAtScene <= Defaults.AttackerPatrouilleScout)
		{
			AddWave(WaveKind.MatrixTable04);
		}
		else if (attackerAtScene <= Defaults.AttackerLotsDisc)
		{
			AddWave(WaveKind.MatrixTable05);
		}
		else
		{
			AddWave(WaveKind.MatrixTable06);
		}
		indexWave = 0;
		currentWave = waves[indexWave];
	}

	/// <summary>
	/// Maps a WaveKind to its table of candidate matrices; kinds with no case fall back to
	/// MatrixTable07.
	/// </summary>
	private void AddWave(WaveKind aReference)
	{
		float[][,] waveToBuild = null;
		switch (aReference)
		{
			case WaveKind.MatrixTable07:
				waveToBuild = MatrixTables.MatrixTable07;
				break;
			case WaveKind.MatrixTable08:
				waveToBuild = MatrixTables.MatrixTable08;
				break;
			case WaveKind.MatrixTable09:
				waveToBuild = MatrixTables.MatrixTable09;
				break;
			case WaveKind.MatrixTable10:
				waveToBuild = MatrixTables.MatrixTable10;
				break;
			case WaveKind.MatrixTable19:
				waveToBuild = MatrixTables.MatrixTable19;
				break;
			case WaveKind.MatrixTable20:
				waveToBuild = MatrixTables.MatrixTable20;
				break;
			case WaveKind.MatrixTable21:
				waveToBuild = MatrixTables.MatrixTable21;
				break;
			case WaveKind.MatrixTable22:
				waveToBuild = MatrixTables.MatrixTable22;
				break;
			case WaveKind.MatrixTable23:
				waveToBuild = MatrixTables.MatrixTable23;
				break;
			case WaveKind.MatrixTable24:
				waveToBuild = MatrixTables.MatrixTable24;
				break;
			case WaveKind.MatrixTable25:
				waveToBuild = MatrixTables.MatrixTable25;
				break;
			case WaveKind.MatrixTable26:
				waveToBuild = MatrixTables.MatrixTable26;
				break;
			case WaveKind.MatrixTable27:
				waveToBuild = MatrixTables.MatrixTable27;
				break;
			case WaveKind.MatrixTable28:
				waveToBuild = MatrixTables.MatrixTable28;
				break;
			case WaveKind.MatrixTable29:
				waveToBuild = MatrixTables.MatrixTable29;
				break;
			case WaveKind.MatrixTable30:
				waveToBuild = MatrixTables.MatrixTable30;
				break;
			case WaveKind.MatrixTable15:
				waveToBuild = MatrixTables.MatrixTable15;
				break;
			case WaveKind.MatrixTable16:
				waveToBuild = MatrixTables.MatrixTable16;
				break;
			case WaveKind.MatrixTable17:
				waveToBuild = MatrixTables.MatrixTable17;
				break;
			case WaveKind.MatrixTable18:
				waveToBuild = MatrixTables.MatrixTable18;
				break;
			case WaveKind.MatrixTable31:
				waveToBuild = MatrixTables.MatrixTable31;
				break;
			case WaveKind.MatrixTable32:
				waveToBuild = MatrixTables.MatrixTable32;
				break;
			case WaveKind.MatrixTable33:
				waveToBuild = MatrixTables.MatrixTable33;
				break;
			case WaveKind.MatrixTable34:
				waveToBuild = MatrixTables.MatrixTable34;
				break;
			case WaveKind.MatrixTable39:
				waveToBuild = MatrixTables.MatrixTable39;
				break;
			case WaveKind.MatrixTable40:
				waveToBuild = MatrixTables.MatrixTable40;
				break;
			case WaveKind.MatrixTable41:
				waveToBuild = MatrixTables.MatrixTable41;
				break;
			case WaveKind.MatrixTable42:
				waveToBuild = MatrixTables.MatrixTable42;
				break;
			case WaveKind.MatrixTable35:
				waveToBuild = MatrixTables.MatrixTable35;
				break;
			case WaveKind.MatrixTable36:
				waveToBuild = MatrixTables.MatrixTable36;
				break;
			case WaveKind.MatrixTable37:
				waveToBuild = MatrixTables.MatrixTable37;
				break;
			case WaveKind.MatrixTable38:
				waveToBuild = MatrixTables.MatrixTable38;
				break;
			case WaveKind.MatrixTable11:
				waveToBuild = MatrixTables.MatrixTable11;
				break;
			case WaveKind.MatrixTable12:
				waveToBuild = MatrixTables.MatrixTable12;
				break;
			case WaveKind.MatrixTable13:
				waveToBuild = MatrixTables.MatrixTable13;
				break;
			case WaveKind.MatrixTable14:
				waveToBuild = MatrixTables.MatrixTable14;
				break;
			case WaveKind.MatrixTable43:
				waveToBuild = MatrixTables.MatrixTable43;
				break;
			case WaveKind.MatrixTable44:
				waveToBuild = MatrixTables.MatrixTable44;
				break;
			case WaveKind.MatrixTable45:
				waveToBuild = MatrixTables.MatrixTable45;
				break;
			case WaveKind.MatrixTable46:
				waveToBuild = MatrixTables.MatrixTable46;
				break;
			case WaveKind.MatrixTable51:
				waveToBuild = MatrixTables.MatrixTable51;
				break;
			case WaveKind.MatrixTable52:
				waveToBuild = MatrixTables.MatrixTable52;
				break;
			case WaveKind.MatrixTable53:
				waveToBuild = MatrixTables.MatrixTable53;
				break;
			case WaveKind.MatrixTable54:
				waveToBuild = MatrixTables.MatrixTable54;
				break;
			case WaveKind.MatrixTable47:
				waveToBuild = MatrixTables.MatrixTable47;
				break;
			case WaveKind.MatrixTable48:
				waveToBuild = MatrixTables.MatrixTable48;
				break;
			case WaveKind.MatrixTable49:
				waveToBuild = MatrixTables.MatrixTable49;
				break;
			case WaveKind.MatrixTable50:
				waveToBuild = MatrixTables.MatrixTable50;
				break;
			case WaveKind.MatrixTable01:
				waveToBuild = MatrixTables.MatrixTable01;
				break;
			case WaveKind.MatrixTable02:
				waveToBuild = MatrixTables.MatrixTable02;
				break;
			case WaveKind.MatrixTable03:
				waveToBuild = MatrixTables.MatrixTable03;
				break;
			case WaveKind.MatrixTable04:
				waveToBuild = MatrixTables.MatrixTable04;
				break;
			case WaveKind.MatrixTable05:
				waveToBuild = MatrixTables.MatrixTable05;
				break;
			case WaveKind.MatrixTable06:
				waveToBuild = MatrixTables.MatrixTable06;
				break;
			default:
				waveToBuild = MatrixTables.MatrixTable07;
				break;
		}
		// Picks one candidate at random, using an index drawn between 0 and the table's length,
		// and wraps it in a new segment appended to the list.
		int index = Localizer.RandomUtil.Range(0, waveToBuild.Length);
		waves.Add(new PowerUpCycle(ref waveToBuild[index]));
	}

	/// <summary>
	/// Meant to be polled. With two segments, calls return the first segment's TryAdvance until it
	/// reports true. The next call moves to the second segment and clears started. Later calls poll
	/// its TryAdvance until it is true, and the call after that sets ended. Further calls keep
	/// setting ended and do not move the index.
	/// </summary>
	public void UpdateSegment()
	{
		if (started)
		{
			// The index only grows, so it stays within the list built by the last setup call.
			if (indexWave != (waves.Count - 1))
			{
				indexWave += 1;
				currentWave = waves[indexWave];
				started = false;
			}
			else
			{
				ended = true;
			}
		}
		else
		{
			// Started is set only once TryAdvance reports true; until then the same segment is
			// retried on each call.
			started = currentWave.TryAdvance();
		}
	}

	#region Duration
	/// <summary>
	/// Covers every segment, including those already finished, and returns 0 for an empty list.
	/// </summary>
	public float GetTotalDuration()
	{
		float durationTime = 0f;
		for (int i = 0; i < waves.Count; i += 1)
		{
			durationTime += waves[i].ComputeTotalValue();
		}
		return durationTime;
	}
	#endregion
	#endregion

	#region Fields
	/// <summary>
	/// This is always the segment at indexWave once a setup method has run.
	/// </summary>
	private PowerUpCycle currentWave;
	private bool started;
	private bool ended;
	private List<PowerUpCycle> waves = new List<PowerUpCycle>();
	private int indexWave = 0;
	#endregion
}
