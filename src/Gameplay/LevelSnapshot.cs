/*
 * Copies level and player state out of the game's singletons into plain data holders and, for
 * flags and objectives, writes it back. LevelStateBuffer and FlagSnapshot each pair a CaptureState
 * that copies from GameData or PlayerController into their own lists with a RestoreState that
 * writes those lists back in place. LevelSnapshot only captures: it pulls score, stats, ammo,
 * weapon counters and option toggles from PlayerController and LevelManager. It fills its trigger
 * and spawn lists only when the matching tracking toggle is on. The remaining classes are mutable
 * records with default constructors and get/set property pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// A mutable label and count pair; a default-constructed one has an empty label and amount 1.
    /// </summary>
    public sealed class LabeledAmount
    {
        string label = string.Empty;
        int amount = 1;

        public LabeledAmount() { }
        /// <summary>
        /// Both fields are reset to their defaults and then overwritten, so the result depends only
        /// on the two arguments; a null labelText is stored as null, not replaced by an empty
        /// string.
        /// </summary>
        public LabeledAmount(string labelText, int amountValue)
        {
            label = string.Empty;
            amount = 1;

            label = labelText;
            amount = amountValue;
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        public int Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    }
    /// <summary>
    /// The Flags and Objectives properties return the live backing lists, so a caller that edits
    /// them changes what RestoreState later writes.
    /// </summary>
    public sealed class LevelStateBuffer
    {
        List<bool> flags = new List<bool>();
        List<ObjectiveEntry> objectives = new List<ObjectiveEntry>();

        public LevelStateBuffer() { }

        public List<bool> Flags { get { return flags; } }
        public List<ObjectiveEntry> Objectives { get { return objectives; } }

        public void CaptureState()
        {
            // Clearing first makes each capture a full replacement, so capturing twice never
            // appends duplicates.
            flags.Clear();
            bool[] gameFlags = GameData.Instance.Flags;
            for (int i = 0; i < gameFlags.Length; i = i + 1)
                flags.Add(gameFlags[i]);

            objectives.Clear();
            Dictionary<Constants.ObjectiveType, Objective> activeObjectives = GameData.Instance.ActiveObjectives;
            // Only each objective's kind and tracker position are kept; the rest of the Objective
            // is rebuilt by the factory on restore, and entries follow the dictionary's
            // enumeration order.
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
                objectives.Add(new ObjectiveEntry(entry.Value.ObjectiveKind, entry.Value.Tracker.Current));
        }
        public void RestoreState()
        {
            // Flags are written into the existing array in place, up to the saved count, so the
            // game array must be at least that long; for example, with 3 saved flags and a
            // 5-element array, indices 3 and 4 keep their current values.
            bool[] gameFlags = GameData.Instance.Flags;
            for (int i = 0; i < flags.Count; i = i + 1)
                gameFlags[i] = flags[i];

            ObjectiveFactory factory = GameData.Instance.Factory;
            Dictionary<Constants.ObjectiveType, Objective> activeObjectives = GameData.Instance.ActiveObjectives;
            // Objectives that are active now but absent from the buffer are dropped; restoring a
            // buffer that was never captured leaves no active objectives.
            activeObjectives.Clear();
            for (int i = 0; i < objectives.Count; i = i + 1)
            {
                // Entries are keyed by their saved ObjectiveKind, so Dictionary.Add throws if two
                // saved entries share a kind; progress is set after creation, overwriting whatever
                // starting value the factory gave.
                activeObjectives.Add(objectives[i].ObjectiveKind, factory.Create(objectives[i].ObjectiveKind));
                activeObjectives[objectives[i].ObjectiveKind].Tracker.Current = objectives[i].Progress;
            }
        }
    }
    /// <summary>
    /// A saved objective kind plus unsigned progress; a default instance has kind None and progress
    /// 0.
    /// </summary>
    public sealed class ObjectiveEntry
    {
        uint progress;
        Constants.ObjectiveType kind = Constants.ObjectiveType.None;

        public ObjectiveEntry() { }
        public ObjectiveEntry(Constants.ObjectiveType objectiveKind, uint currentProgress)
        {
            kind = Constants.ObjectiveType.None;
            kind = objectiveKind;
            progress = currentProgress;
        }

        public Constants.ObjectiveType ObjectiveKind
        {
            get { return kind; }
            set { kind = value; }
        }
        public uint Progress
        {
            get { return progress; }
            set { progress = value; }
        }
    }
    /// <summary>
    /// Follows the same capture and restore pattern as LevelStateBuffer's flags, but for
    /// PlayerController.Instance.UnlockedWeapons.
    /// </summary>
    public sealed class FlagSnapshot
    {
        List<bool> flags = new List<bool>();

        public FlagSnapshot() { }

        public List<bool> Flags { get { return flags; } }

        public void CaptureState()
        {
            flags.Clear();
            bool[] unlocked = PlayerController.Instance.UnlockedWeapons;
            for (int i = 0; i < unlocked.Length; i = i + 1)
                flags.Add(unlocked[i]);
        }
        public void RestoreState()
        {
            bool[] unlocked = PlayerController.Instance.UnlockedWeapons;
            // The restore is done in place: the unlocked array must be at least flags.Count long,
            // and a snapshot that was never captured changes nothing.
            for (int i = 0; i < flags.Count; i = i + 1)
                unlocked[i] = flags[i];
        }
    }
    public sealed partial class LevelSnapshot
    {
        int stage;
        int lives;
        /// <summary>
        /// Capture writes only the first pageWeights.Length slots, which must not exceed this
        /// array's length; any later slots keep their previous values.
        /// </summary>
        uint[] itemIds = new uint[200];
        uint seed;
        int difficulty;
        /// <summary>
        /// Holds the first five ShuffledIndices values at capture time.
        /// </summary>
        int[] counters = new int[5];
        bool isTimed;
        bool trackObjectives;
        bool trackCheckpoints;
        bool isComplete;
        int wave;
        int kills;
        int primaryAmmo;
        int secondaryAmmo;
        int heavyAmmo;
        int specialAmmo;
        int reserveAmmo;
        int primaryWeapon;
        int secondaryWeapon;
        int heavyWeapon;
        int specialWeapon;
        int utilityWeapon;
        int rating;
        List<ObjectiveTrigger> triggers = new List<ObjectiveTrigger>();
        List<SpawnPoint> spawnPoints = new List<SpawnPoint>();
        string levelName = "ON_START";

        public LevelSnapshot() { }

        public int Stage { get { return stage; } set { stage = value; } }
        public int Lives { get { return lives; } set { lives = value; } }
        public uint[] ItemIds { get { return itemIds; } set { itemIds = value; } }
        public uint Seed { get { return seed; } set { seed = value; } }
        public int Difficulty { get { return difficulty; } set { difficulty = value; } }
        public int[] Counters { get { return counters; } set { counters = value; } }
        public bool IsTimed { get { return isTimed; } set { isTimed = value; } }
        public bool TrackObjectives { get { return trackObjectives; } set { trackObjectives = value; } }
        public bool TrackCheckpoints { get { return trackCheckpoints; } set { trackCheckpoints = value; } }
        public bool IsComplete { get { return isComplete; } set { isComplete = value; } }
        public int Wave { get { return wave; } set { wave = value; } }
        public int Kills { get { return kills; } set { kills = value; } }
        public int PrimaryAmmo { get { return primaryAmmo; } set { primaryAmmo = value; } }
        public int SecondaryAmmo { get { return secondaryAmmo; } set { secondaryAmmo = value; } }
        public int HeavyAmmo { get { return heavyAmmo; } set { heavyAmmo = value; } }
        public int SpecialAmmo { get { return specialAmmo; } set { specialAmmo = value; } }
        public int ReserveAmmo { get { return reserveAmmo; } set { reserveAmmo = value; } }
        public int PrimaryWeapon { get { return primaryWeapon; } set { primaryWeapon = value; } }
        public int SecondaryWeapon { get { return secondaryWeapon; } set { secondaryWeapon = value; } }
        public int HeavyWeapon { get { return heavyWeapon; } set { heavyWeapon = value; } }
        public int SpecialWeapon { get { return specialWeapon; } set { specialWeapon = value; } }
        public int UtilityWeapon { get { return utilityWeapon; } set { utilityWeapon = value; } }
        public int Rating { get { return rating; } set { rating = value; } }
        public List<ObjectiveTrigger> Triggers { get { return triggers; } set { triggers = value; } }
        public List<SpawnPoint> SpawnPoints { get { return spawnPoints; } set { spawnPoints = value; } }
        public string LevelName { get { return levelName; } set { levelName = value; } }

        /// <summary>
        /// A one-way copy; several fields take sources that differ from their names: stage takes
        /// the player's Score, lives takes Stats.Stage, isTimed takes DoubleScoreActive, isComplete
        /// takes HasAmmo, and rating takes CurrentWeapon cast to int.
        /// </summary>
        public void CaptureFromGame()
        {
            stage = PlayerController.Instance.Score;
            lives = LevelManager.Instance.PlayerStats.Stats.Stage;
            // Copies every kind's running total into the 200 saved entries (LoadSave reads them
            // back the same way).
            for (int i = 0; i < PlayerController.Instance.roundStats.pageWeights.Length; i = i + 1)
                itemIds[i] = PlayerController.Instance.roundStats.pageWeights[i];
            seed = LevelManager.Instance.PlayerHealth.Seed;
            difficulty = LevelManager.Instance.CurrentIndex;
            // The bound is counters.Length, which is five unless replaced through the setter, so
            // ShuffledIndices must hold at least that many entries; any extra entries are not
            // saved.
            for (int i = 0; i < counters.Length; i = i + 1)
                counters[i] = LevelManager.Instance.ShuffledIndices[i];
            isTimed = LevelManager.Instance.DoubleScoreActive;
            trackObjectives = LevelManager.Instance.TrackObjectives;
            trackCheckpoints = LevelManager.Instance.TrackCheckpoints;
            isComplete = LevelManager.Instance.HasAmmo;
            wave = LevelManager.Instance.PlayerHealth.Wave;
            kills = LevelManager.Instance.PlayerHealth.Kills;
            // CurrentAmmunition slots 1 through 5 are saved; slot 0 is not captured.
            primaryAmmo = LevelManager.Instance.Weapons.CurrentAmmunition[1];
            secondaryAmmo = LevelManager.Instance.Weapons.CurrentAmmunition[2];
            heavyAmmo = LevelManager.Instance.Weapons.CurrentAmmunition[3];
            specialAmmo = LevelManager.Instance.Weapons.CurrentAmmunition[4];
            reserveAmmo = LevelManager.Instance.Weapons.CurrentAmmunition[5];
            // Counters are looked up by the enum member's name string; for example,
            // BASIC_BLASTER.ToString() yields "BASIC_BLASTER", so renaming a member changes the
            // key.
            primaryWeapon = PlayerController.Instance.GetNamedCounter(Constants.WeaponTypes.BASIC_BLASTER.ToString());
            secondaryWeapon = PlayerController.Instance.GetNamedCounter(Constants.WeaponTypes.ADVANCED_BLASTER.ToString());
            heavyWeapon = PlayerController.Instance.GetNamedCounter(Constants.WeaponTypes.ROCKET_LAUNCHER.ToString());
            specialWeapon = PlayerController.Instance.GetNamedCounter(Constants.WeaponTypes.MINE_LAUNCHER.ToString());
            utilityWeapon = PlayerController.Instance.GetNamedCounter(Constants.WeaponTypes.TESLA_CANNON.ToString());
            rating = (int)LevelManager.Instance.Weapons.CurrentWeapon;
            // Both lists are cleared unconditionally so that, with tracking off, the snapshot
            // carries empty lists rather than entries from an earlier capture; the toggles are
            // assigned above, so these checks see the fresh values.
            triggers.Clear();
            if (trackObjectives)
                CaptureTriggers();
            spawnPoints.Clear();
            if (trackCheckpoints)
                CaptureSpawnPoints();
        }
    }
    /// <summary>
    /// A trigger record holding its kind, an index and a threshold; a default instance has Enter, 0
    /// and 0.
    /// </summary>
    public sealed class ObjectiveTrigger
    {
        TriggerKind kind;
        int index;
        int threshold;

        public ObjectiveTrigger() { }
        public ObjectiveTrigger(TriggerKind triggerKind, int triggerIndex, int triggerThreshold)
        {
            kind = triggerKind;
            index = triggerIndex;
            threshold = triggerThreshold;
        }

        public ObjectiveTrigger.TriggerKind Kind { get { return kind; } set { kind = value; } }
        public int Index { get { return index; } set { index = value; } }
        public int Threshold { get { return threshold; } set { threshold = value; } }

        /// <summary>
        /// The explicit values 0 to 2 fix each kind's underlying number, so reordering the members
        /// does not change stored integers.
        /// </summary>
        public enum TriggerKind
        {
            Enter = 0,
            Exit = 1,
            Hold = 2
        }

    }
    /// <summary>
    /// A default spawn point sits at the origin with identity rotation; Quaternion and Vector3 are
    /// structs, so the getters return copies and a change needs a whole new value assigned.
    /// </summary>
    public sealed class SpawnPoint
    {
        Quaternion rotation = Quaternion.identity;
        Vector3 position = Vector3.zero;

        public SpawnPoint() { }
        public SpawnPoint(Quaternion spawnRotation, Vector3 spawnPosition)
        {
            rotation = spawnRotation;
            position = spawnPosition;
        }

        public Quaternion Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }
    }
}
