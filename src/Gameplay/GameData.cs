using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Objective bookkeeping: the objectives handed out, their progress, the group flags and the
    /// prizes. Objectives are handed out in the order of Entries, ActiveSlots at a time, and a
    /// finished one is replaced by the next entry not handed out yet, so every entry before the
    /// last one handed out that is no longer active has been completed.
    /// </summary>
    public sealed class GameData
    {
        /// <summary>
        /// The results panel has three objective slots.
        /// </summary>
        private const int ActiveSlots = 3;
        public const int FlagCount = 16;

        private static GameData instance;

        private bool[] flags = new bool[FlagCount];
        private Dictionary<Constants.ObjectiveType, Objective> activeObjectives = new Dictionary<Constants.ObjectiveType, Objective>();
        private Dictionary<Constants.ObjectiveType, string> objectiveIds = new Dictionary<Constants.ObjectiveType, string>();
        private Dictionary<Constants.ObjectiveType, string> objectiveSounds = new Dictionary<Constants.ObjectiveType, string>();
        private ObjectiveFactory factory = new ObjectiveFactory();
        private Constants.ObjectiveType[] entries;

        private GameData()
        {
            // Every type the factory builds, in enum order; None and KINGPIN are not objectives.
            int first = (int)Constants.ObjectiveType.Kill_Zombies_50_Pistol;
            entries = new Constants.ObjectiveType[(int)Constants.ObjectiveType.Platinum_Objective - first + 1];
            for (int i = 0; i < entries.Length; i++)
                entries[i] = (Constants.ObjectiveType)(first + i);
        }

        public static GameData Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameData();
                return instance;
            }
        }

        /// <summary>
        /// The next Instance is a new one, as at a new start of the game.
        /// </summary>
        public static void Reset()
        {
            instance = null;
        }

        public bool[] Flags { get { return flags; } }
        public Dictionary<Constants.ObjectiveType, Objective> ActiveObjectives { get { return activeObjectives; } }
        public ObjectiveFactory Factory { get { return factory; } }
        public Constants.ObjectiveType[] Entries { get { return entries; } }

        /// <summary>
        /// Service ids of the objectives on the leaderboard platforms; none are registered here.
        /// </summary>
        public Dictionary<Constants.ObjectiveType, string> ObjectiveIds { get { return objectiveIds; } }

        /// <summary>
        /// Looping notifier sounds of the objectives that have one.
        /// </summary>
        public Dictionary<Constants.ObjectiveType, string> ObjectiveSounds { get { return objectiveSounds; } }

        public bool HasFlag(ObjectiveFlag flag)
        {
            return flags[(int)flag];
        }

        public bool HasObjectiveSound(Constants.ObjectiveType kind)
        {
            return objectiveSounds.ContainsKey(kind);
        }

        public int GetActiveObjectiveCount()
        {
            return activeObjectives.Count;
        }

        /// <summary>
        /// Steps the active objective of this type by amount: added in accumulate mode, taken as
        /// the new count in assign mode. A type that is not active is ignored.
        /// </summary>
        public void IncreaseObjectives(Constants.ObjectiveType kind, uint amount)
        {
            Objective objective;
            if (activeObjectives.TryGetValue(kind, out objective))
                Step(objective, amount);
        }

        /// <summary>
        /// Sets the flag and steps every active objective of that group by amount.
        /// </summary>
        public void AwardFlag(ObjectiveFlag flag, uint amount)
        {
            flags[(int)flag] = true;
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
            {
                if (entry.Value.Group == flag)
                    Step(entry.Value, amount);
            }
        }

        private static void Step(Objective objective, uint amount)
        {
            objective.Tracker.Increment = amount;
            objective.Tracker.Advance();
        }

        /// <summary>
        /// Fills the list with the active objectives whose count reached the target. They stay
        /// active until NextObjective replaces them.
        /// </summary>
        public void CollectCompletedObjectives(ref List<Constants.ObjectiveType> completed)
        {
            completed.Clear();
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
            {
                if (!entry.Value.Tracker.IsInProgress())
                    completed.Add(entry.Key);
            }
        }

        /// <summary>
        /// Pays a completed objective's prize into the player's currency, sets its group flag and
        /// replaces it with the next entry, then saves. Returns the new objective's type, or None
        /// when every entry has been handed out.
        /// </summary>
        public Constants.ObjectiveType NextObjective(Constants.ObjectiveType completed)
        {
            Objective finished = activeObjectives[completed];
            int next = NextEntryIndex();

            PlayerController.Instance.InventoryCounts[(int)finished.Prize.Kind] += (int)finished.Prize.Amount;
            flags[(int)finished.Group] = true;
            activeObjectives.Remove(completed);
            finished.Dispose();

            Constants.ObjectiveType result = Constants.ObjectiveType.None;
            if (next < entries.Length)
            {
                result = entries[next];
                Objective added = HandOut(result);
                // The first step takes the current reading, so an objective already met shows as
                // complete at once.
                added.Tracker.Advance();
            }
            Commit();
            return result;
        }

        /// <summary>
        /// How many objectives have been handed out so far.
        /// </summary>
        public uint GetSpawnedCount()
        {
            return (uint)NextEntryIndex();
        }

        public uint GetCompletedCount()
        {
            return (uint)(NextEntryIndex() - activeObjectives.Count);
        }

        /// <summary>
        /// The lowest upgrade level among the four guns.
        /// </summary>
        public uint GetComputedValue()
        {
            int lowest = PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397));
            lowest = Mathf.Min(lowest, PlayerController.Instance.GetNamedCounter(StringTable.GetString(12458)));
            lowest = Mathf.Min(lowest, PlayerController.Instance.GetNamedCounter(StringTable.GetString(12437)));
            lowest = Mathf.Min(lowest, PlayerController.Instance.GetNamedCounter(StringTable.GetString(12473)));
            return (uint)lowest;
        }

        /// <summary>
        /// A new game: every objective starts its count and the free slots are filled.
        /// </summary>
        public void OnStateReset()
        {
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
                entry.Value.Start();
            FillSlots();
        }

        /// <summary>
        /// A saved game was loaded: the restored objectives go on counting where they were, and
        /// free slots are filled.
        /// </summary>
        public void OnStateLoaded()
        {
            FillSlots();
        }

        /// <summary>
        /// Takes each objective's closing reading, then writes the game to the save.
        /// </summary>
        public void Save()
        {
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
            {
                entry.Value.Stop();
                entry.Value.Tracker.Advance();
            }
            Commit();
        }

        private void Commit()
        {
            SaveManager.Instance.Player.LoadFromWorld();
            SaveManager.Instance.SavePrimary();
        }

        private void FillSlots()
        {
            int next = NextEntryIndex();
            while (activeObjectives.Count < ActiveSlots && next < entries.Length)
            {
                HandOut(entries[next]);
                next++;
            }
        }

        private Objective HandOut(Constants.ObjectiveType kind)
        {
            Objective objective = factory.Create(kind);
            activeObjectives.Add(kind, objective);
            objective.Start();
            return objective;
        }

        /// <summary>
        /// The index after the last entry handed out, 0 when none is active.
        /// </summary>
        private int NextEntryIndex()
        {
            int next = 0;
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> entry in activeObjectives)
                next = Mathf.Max(next, Array.IndexOf(entries, entry.Key) + 1);
            return next;
        }
    }
}
