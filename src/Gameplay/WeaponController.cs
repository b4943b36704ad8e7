/*
 * Handles weapon charging and steps through a list of power-ups. WeaponController keeps one choice
 * strategy per fire orientation and passes aim samples to the trail strategy. Each accepted sample
 * lets every strategy offer a charge gain, which is added and then clamped between damage-based
 * bounds. PowerUpCycle builds PowerUpData rows from a two-dimensional float table, moves a cursor
 * back and forth over them, and sums stacks weighted by multiplier. Almost every constant, column
 * index, start value and step is read from ValueTable at run time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static Constants;

namespace Gameplay
{
	public sealed class WeaponController : IDisposable
	{
		/// <summary>
		/// RouteAimInput and ResetHandlers cast the entry they fetch to TrailDirectionChoice, so a
		/// different strategy type under that key would throw InvalidCastException.
		/// </summary>
		Dictionary<BalanceSettings.FireOrientation, ChoiceStrategy> strategies;
		
		Armory refArmory;
		
		float chargeLevel = ValueTable.GetFloat(14664);

		// Upper bound of the charge level
		float maxChargeLevel = BalanceSettings.PrimaryDamage;
		
		// Lower bound of the charge level
		float minChargeLevel = BalanceSettings.SecondaryDamage;
						
		/// <summary>
		/// Needs LevelManager.Instance to exist already; Dictionary.Add throws ArgumentException if
		/// both ValueTable lookups give the same orientation.
		/// </summary>
		public WeaponController()
		{
			refArmory = LevelManager.Instance.Weapons;

			strategies = new Dictionary<BalanceSettings.FireOrientation, ChoiceStrategy>();
								
			strategies.Add((BalanceSettings.FireOrientation)ValueTable.GetInt(14668), new ObjectCountChoice());			
			strategies.Add((BalanceSettings.FireOrientation)ValueTable.GetInt(14672), new TrailDirectionChoice());
			
			// Prepare every strategy
			foreach (KeyValuePair<BalanceSettings.FireOrientation, ChoiceStrategy> keyValuePair in strategies)
			{
				// Runs once per strategy here, before any TryDecide call from AccumulateCharge.
				keyValuePair.Value.Setup();
			}
		}

		public float ChargeLevel
		{
			get
			{
				// While the current weapon matches the ValueTable entry, a fixed value is reported
				// instead; the stored charge stays unchanged and is reported again afterwards.
				return (int)refArmory.CurrentWeapon != ValueTable.GetInt(14632) ? chargeLevel : ValueTable.GetFloat(14636);
			}
		}		
		
		/// <summary>
		/// The dictionary is null afterwards, so any later RouteAimInput, AccumulateCharge or
		/// ResetHandlers call throws NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			strategies.Clear();
			
			strategies = null;
		}
		
		/// <summary>
		/// Charge is added only when the trail strategy returns true from AddSample for this
		/// sample.
		/// </summary>
		public void RouteAimInput(Vector2 endPos)
		{
			if (strategies.ContainsKey((BalanceSettings.FireOrientation)ValueTable.GetInt(14640)))
			{
				if (((TrailDirectionChoice)strategies[(BalanceSettings.FireOrientation)ValueTable.GetInt(14644)]).AddSample(endPos))
				{
					AccumulateCharge();
				}
			}
		}
		
		public void AccumulateCharge()
		{
			float gain = ValueTable.GetFloat(14648);	
			
			foreach (KeyValuePair<BalanceSettings.FireOrientation, ChoiceStrategy> keyValuePair in strategies)
			{
				// Gain is reset before each strategy so one strategy's output never carries into
				// the next; TryDecide may rewrite it through ref.
				gain = ValueTable.GetFloat(14652);
				
				if (keyValuePair.Value.TryDecide(ref gain))
				{
					// Clamped after each addition: with charge 9, max 10 and gain 3, the sum 12
					// becomes 10. Max is applied last, so the lower bound wins if the bounds
					// cross.
					chargeLevel += gain;
					
					// Max value for charge level
					chargeLevel = Mathf.Min(chargeLevel, maxChargeLevel);
					
					// Min value for charge level
					chargeLevel = Mathf.Max(chargeLevel, minChargeLevel);
				}
			}
		}
		
		/// <summary>
		/// Discards samples gathered by the trail strategy, if one is registered.
		/// </summary>
		public void ResetHandlers()
		{
			if (strategies.ContainsKey((BalanceSettings.FireOrientation)ValueTable.GetInt(14656)))			
			{
				((TrailDirectionChoice)strategies[(BalanceSettings.FireOrientation)ValueTable.GetInt(14660)]).ResetHistory();
			}
		}
	}
	
	public sealed class PowerUpCycle
	{
		PowerUpData[] _mEntries;
		
		// Current index
		int _mCurrentIndex;
		
		// Value of current index
		PowerUpData _mCurrent;
								
		public PowerUpCycle(ref float[,] data)
		{
			// The row count is the total element count divided by a ValueTable value, and each row
			// fills one PowerUpData from ValueTable-chosen columns.
			int rows = data.Length / ValueTable.GetInt(14724);
			_mEntries = new PowerUpData[rows];
			
			for (int i = ValueTable.GetInt(14728); i < rows; i += ValueTable.GetInt(14756))
			{				
				_mEntries[i] = new PowerUpData((PowerUpTier)(int)data[i, ValueTable.GetInt(14732)], 
											(ZombieKind)(int)data[i, ValueTable.GetInt(14736)], 
											(Constants.PowerUpType)(int)data[i, ValueTable.GetInt(14740)], 
											data[i, ValueTable.GetInt(14744)], 
											data[i, ValueTable.GetInt(14748)], 
											(float)(int)data[i, ValueTable.GetInt(14752)]);
			}
			
			_mCurrentIndex = ValueTable.GetInt(14760);
			_mCurrent = _mEntries[_mCurrentIndex];

		}
		
		// Get current value
		public PowerUpData Current
		{
			get
			{
				return _mCurrent;
			}
		}
		
		// Return number of data elements
		public int Count
		{
			get
			{
				return _mEntries.Length;
			}
		}
		
		// Move to the next item in the map
		public bool TryAdvance()
		{
			// The cursor stops at the last reachable entry; the second flag replaces the first
			// when the cursor lands on the end position.
			bool isValid = ValueTable.GetInt(14676) != 0;

			if (_mCurrentIndex < _mEntries.Length - ValueTable.GetInt(14680))
			{
				_mCurrentIndex += ValueTable.GetInt(14684);
				_mCurrent = _mEntries[_mCurrentIndex];
			}
			
			if (_mCurrentIndex == _mEntries.Length - ValueTable.GetInt(14688))
			{			
				isValid = ValueTable.GetInt(14692) != 0;
			}
			
			return isValid;
		}
		
		// Move to the previous item in the map
		public void MovePrevious()
		{
			// Repeated calls at the lower bound leave the cursor where it is.
			if (_mCurrentIndex > ValueTable.GetInt(14696))
			{
				_mCurrentIndex -= ValueTable.GetInt(14700);
				_mCurrent = _mEntries[_mCurrentIndex];
			}
		}
		
		// Roll through entire map summing weighted stacks
		public float ComputeTotalValue()
		{
			float weightedTotal = ValueTable.GetFloat(14704);

			for (int i = ValueTable.GetInt(14708); i < _mEntries.Length; i += ValueTable.GetInt(14720))
			{
				// A multiplier equal to the ValueTable sentinel is swapped for a substitute
				// weight; otherwise a multiplier of 2 with 3 stacks adds 6.
				float weight = _mEntries[i].Multiplier == ValueTable.GetFloat(14712) ? ValueTable.GetFloat(14716) : _mEntries[i].Multiplier;
				
				weightedTotal += weight * _mEntries[i].Stacks;
			}

			return weightedTotal;
		}
	}
	
	public sealed class PowerUpData
	{
		public PowerUpTier Tier;
		
		public ZombieKind Rarity;
		
		public Constants.PowerUpType Kind;
		
		public float Duration;

		public float Multiplier;
		
		public int Stacks = ValueTable.GetInt(14764);
		
		public PowerUpData()
		{
		}
		
		public PowerUpData(PowerUpTier tier, ZombieKind rarity, Constants.PowerUpType kind, float duration, float multiplier, float stacks)
		{
			Stacks = ValueTable.GetInt(14768);
			
			Tier = tier;

			Rarity = rarity;
			
			Kind = kind;			
			
			Duration = duration;
			
			Multiplier = multiplier;
			
			// FloorToInt rounds down, so 2.9 gives 2 and -0.5 gives -1; this overwrites the
			// earlier Stacks values.
			Stacks = Mathf.FloorToInt(stacks);
		}
	}
}
