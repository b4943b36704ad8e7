/*
 * Holds gameplay and settings values and turns them into a string dictionary and a text report.
 * LoadDefaults fills most fields from ValueTable, and the properties read and write them.
 * BuildReport clears and refills the shared _tracker, reporting booleans as one of two table
 * strings. FormatReport calls BuildReport and appends each pair after a platform header. Because
 * BuildReport returns _tracker itself, each later call rewrites a dictionary an earlier caller
 * still holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
public sealed class ReportData : IDisposable
{
    Dictionary<string, string> _tracker;
	int _level;
	float _ratio;
	float _size;
	bool _enabled;
    int _score;
    int _coins;
    int _lives;
    int _stage;
    int _rank;
    int _health;
    int _ammo;
    int _speed;
    int _armor;
    bool _muted;
    string _report = string.Empty;
	/// <summary>
	/// Its length is read from ValueTable once at construction; Flags exposes this same array, so
	/// callers set entries in place.
	/// </summary>
	bool[] _flags = new bool[ValueTable.GetInt(63119)];

    public ReportData()
    {
        _tracker = new Dictionary<string, string>();
    }

	public int Level 
	{ 
		get { return _level; }
		set { _level = value; }
	}
	public float Ratio { get{ return _ratio; } set{ _ratio = value; } }
	public float Size { get{ return _size; } set{ _size = value; } }
	public bool[] Flags
	{ 
		get { return _flags; }
	}
	public bool Enabled
	{ 
		get { return _enabled; }
		set { _enabled = value; }
	}
	public int Score 
	{ 
		get { return _score; }
		set { _score = value; }
	}
	public int Coins 
	{ 
		get { return _coins; }
		set { _coins = value; }
	}
	public int Lives 
	{ 
		get { return _lives; }
		set { _lives = value; }
	}
	public int Stage 
	{ 
		get { return _stage; }
		set { _stage = value; }
	}
	public int Rank
	{ 
		get { return _rank; }
		set { _rank = value; }
	}
	public int Health
	{ 
		get { return _health; }
		set { _health = value; }
	}
	public int Ammo
	{ 
		get { return _ammo; }
		set { _ammo = value; }
	}
	public int Speed
	{ 
		get { return _speed; }
		set { _speed = value; }
	}
	public int Armor
	{ 
		get { return _armor; }
		set { _armor = value; }
	}
	public bool Muted
	{ 
		get { return _muted; }
		set { _muted = value; }
	}

    /// <summary>
    /// Counters kept beside the report: explosions bought, power-ups dropped and level attempts.
    /// </summary>
    public int ExplosionsBought { get; set; }
    /// <summary>
    /// Neither LoadDefaults nor BuildReport touches these counters.
    /// </summary>
    public int DroppedPowerUps { get; set; }
    public int Attempts { get; set; }

    /// <summary>
    /// The two-letter code of the player's language region.
    /// </summary>
    public string GetLanguageCode()
    {
        return Localizer2.Instance.Region.TwoLetterISOLanguageName;
    }

    public void Dispose()
    {
        // After this, BuildReport and FormatReport throw NullReferenceException, and so does a
        // second Dispose.
        _tracker.Clear();
        _tracker = null;
    }

    /// <summary>
    /// _muted and the counters keep their values. The flag loop needs a positive step: a start of 1
    /// and a step of 2 over five flags sets indices 1 and 3 only, while a step of 0 never ends.
    /// </summary>
    public void LoadDefaults()
    {
		_level = ValueTable.GetInt(63039);
		_ratio = ValueTable.GetFloat(63043);
		_size = ValueTable.GetFloat(63047);

        for (int i = ValueTable.GetInt(63051); i < _flags.Length; i += ValueTable.GetInt(63059))
        {
            _flags[i] = ValueTable.GetInt(63055) != 0;
        }

        _enabled = ValueTable.GetInt(63063) != 0;
        _score = ValueTable.GetInt(63067);
        _coins = ValueTable.GetInt(63071);
        _lives = ValueTable.GetInt(63075);
        _stage = ValueTable.GetInt(63079);
        _rank = ValueTable.GetInt(63083);
        _health = ValueTable.GetInt(63087);
        _ammo = ValueTable.GetInt(63091);
        _speed = ValueTable.GetInt(63095);
        _armor = ValueTable.GetInt(63099);
    }

    public Dictionary<string, string> BuildReport()
    {
		// Clearing first matters because Dictionary.Add throws ArgumentException on a repeated
		// key; for the same reason every key string below must differ.
		_tracker.Clear();
		
        _tracker.Add(StringTable.Get(1304), _level.ToString());
        // This rank comes from PlayerController, not from _rank, which is reported separately
        // further down.
        _tracker.Add(StringTable.Get(3239), PlayerController.Instance.Rank.ToString());
		// The cast truncates: with a factor of 100, a size of 0.756 gives 75.6 and is reported as
		// 75.
		_tracker.Add(StringTable.Get(19118), ((int)(_size * ValueTable.GetFloat(63103))).ToString());
		// float.ToString uses the current culture, so the decimal separator can vary by device.
		_tracker.Add(StringTable.Get(19135), _ratio.ToString());

        string firstFlagKey = StringTable.Get(19158);
        string firstFlagValue;
        // Each flag index read from ValueTable must be below _flags.Length or indexing throws.
        if (_flags[ValueTable.GetInt(63107)])
        {
            firstFlagValue = StringTable.Get(19185);
        }
        else
        {
            firstFlagValue = StringTable.Get(19188);
        }
		_tracker.Add(firstFlagKey, firstFlagValue);
			
        string secondFlagKey = StringTable.Get(19191);
        string secondFlagValue;
        if (_flags[ValueTable.GetInt(63111)])
        {
            secondFlagValue = StringTable.Get(19185);
        }
        else
        {
            secondFlagValue = StringTable.Get(19188);
        }
		_tracker.Add(secondFlagKey, secondFlagValue);
			
        string thirdFlagKey = StringTable.Get(19210);
        string thirdFlagValue;
        if (_flags[ValueTable.GetInt(63115)])
        {
            thirdFlagValue = StringTable.Get(19185);
        }
        else
        {
            thirdFlagValue = StringTable.Get(19188);
        }
		_tracker.Add(thirdFlagKey, thirdFlagValue);

        string enabledKey = StringTable.Get(19233);
        string enabledValue;
        if (_enabled)
        {
            enabledValue = StringTable.Get(19185);
        }
        else
        {
            enabledValue = StringTable.Get(19188);
        }
        _tracker.Add(enabledKey, enabledValue);
        _tracker.Add(StringTable.Get(19262), _score.ToString());
        _tracker.Add(StringTable.Get(19285), _coins.ToString());
        _tracker.Add(StringTable.Get(19310), _lives.ToString());
        _tracker.Add(StringTable.Get(19325), _stage.ToString());
        _tracker.Add(StringTable.Get(19346), _rank.ToString());
        _tracker.Add(StringTable.Get(19373), _health.ToString());
        _tracker.Add(StringTable.Get(19394), _ammo.ToString());
        _tracker.Add(StringTable.Get(19419), _speed.ToString());
        _tracker.Add(StringTable.Get(19444), _armor.ToString());

        string mutedKey = StringTable.Get(19483);
        string mutedValue;
        if (_muted)
        {
            mutedValue = StringTable.Get(19185);
        }
        else
        {
            mutedValue = StringTable.Get(19188);
        }
        _tracker.Add(mutedKey, mutedValue);
        return _tracker;
    }

    public string FormatReport()
    {
        _report = string.Empty;

        // The return value is ignored; the loop below reads the _tracker that BuildReport has just
        // refilled.
        BuildReport();
        _report = string.Format(StringTable.Get(19494), Application.platform.ToString());
        foreach (KeyValuePair<string, string> kvp in _tracker)
        {
            // Inserting at the current length appends; Dictionary enumeration order is not
            // guaranteed, so the order of the appended entries is unspecified.
            _report = _report.Insert(_report.Length, string.Format(StringTable.Get(19519), kvp.Key, kvp.Value));
        }
        return _report;
    }
}
}
