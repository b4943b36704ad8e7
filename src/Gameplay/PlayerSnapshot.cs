/*
 * Holds a copy of player and game settings so they can be moved between the live game singletons
 * and a plain object, for example to save or restore progress. LoadFromWorld reads
 * PlayerController, Localizer2, CheckpointManager, AudioPlayer.Notifier and ContentLoader into
 * private fields, and SaveToWorld writes the same fields back. The constructor and ResetToDefaults
 * instead fill fields from ValueTable entries and PlayerProfile. Private helpers turn the world's
 * dictionary and queues into lists and back, reusing the snapshot's own list objects, while the
 * nested LevelStateBuffer and FlagSnapshot capture and restore their own state, so both must be
 * non-null whenever Load or Save runs.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public sealed class PlayerSnapshot
    {
        /// <summary>
        /// These six fields, along with startDate, endDate and deadline, are set by the constructor
        /// or ResetToDefaults but are neither read nor written by LoadFromWorld or SaveToWorld.
        /// </summary>
        private bool tutorialSeen;
        private bool introPlayed;
        private float volume;
        private int health;
        private bool godMode;
        private bool hardMode;
        /// <summary>
        /// LoadFromWorld sets both to today's date; SaveToWorld writes them to
        /// PlayerController.StartDate and LastDailyReset.
        /// </summary>
        private DateTime sessionStart;
        private DateTime lastSaved;
        private int dayCount;
        private DateTime startDate;
        private DateTime endDate;
        private DateTime deadline;
        /// <summary>
        /// Holds the Localizer2 current language string, not a scene name; SaveToWorld substitutes
        /// the current language when it is empty.
        /// </summary>
        private string lastSceneName;
        /// <summary>
        /// isSoundOn mirrors CheckpointManager.IsPrimaryUnlocked and isAutoAim mirrors
        /// PlayerController.IsMuted.
        /// </summary>
        private bool isSoundOn;
        private bool isAutoAim;
        private Constants.PlayerRanks rank;
        private int rankPoints;
        private int primaryWeaponId;
        private int secondaryWeaponId;
        /// <summary>
        /// mediKitCount and explosionCount are restored as differences against the live counters
        /// rather than assigned directly.
        /// </summary>
        private int mediKitCount;
        private int explosionCount;
        private int primaryAmmoClips;
        private int secondaryAmmoClips;
        private int grenadeAmmoClips;
        /// <summary>
        /// List form of PlayerController.NamedCounters; the same list object is cleared and
        /// refilled by LoadFromWorld, never replaced.
        /// </summary>
        private System.Collections.Generic.List<LabeledAmount> killCounts;
        private LevelStateBuffer stats;
        /// <summary>
        /// Starts from PlayerProfile.SaveVersion and is later taken from
        /// PlayerController.RandomSeed.
        /// </summary>
        private uint seed;
        /// <summary>
        /// Mirrors PlayerController.IsTutorialDone.
        /// </summary>
        private bool isRanked;
        /// <summary>
        /// Copies of the notifier's queues, with the front of each queue at the start of its list.
        /// </summary>
        private System.Collections.Generic.List<string> pendingEvents;
        private System.Collections.Generic.List<string> completedEvents;
        /// <summary>
        /// isHardcore mirrors VibrationEnabled and showHints mirrors NotificationsEnabled on
        /// PlayerController.
        /// </summary>
        private bool isHardcore;
        private bool showHints;
        /// <summary>
        /// difficulty mirrors ContentLoader.SavedPosition and timeLimit mirrors
        /// PlayerController.GemCount.
        /// </summary>
        private int difficulty;
        private int timeLimit;
        private FlagSnapshot inventory;
        private string playerName;

        /// <summary>
        /// Seeds fields from ValueTable and PlayerProfile without touching the live singletons;
        /// health, dayCount, isAutoAim, isRanked, isHardcore, showHints, difficulty and timeLimit
        /// are not assigned here and keep 0 or false until LoadFromWorld or ResetToDefaults runs.
        /// </summary>
        public PlayerSnapshot()
        {
            // Integer table entries are read as flags: any non-zero value gives true.
            tutorialSeen = ValueTable.GetInt(4520) != 0;
            introPlayed = ValueTable.GetInt(4524) != 0;
            volume = DefaultSettings.DefaultDelay;
            godMode = ValueTable.GetInt(4528) != 0;
            hardMode = ValueTable.GetInt(4532) != 0;
            sessionStart = DateTime.Today;
            lastSaved = DateTime.Today;
            // Each date is built from three table entries as year, month and day; the DateTime
            // constructor throws ArgumentOutOfRangeException if any is out of range, such as a
            // month of 13.
            startDate = new DateTime(
                ValueTable.GetInt(4536),
                ValueTable.GetInt(4540),
                ValueTable.GetInt(4544)
            );
            endDate = new DateTime(
                ValueTable.GetInt(4548), 
                ValueTable.GetInt(4552), 
                ValueTable.GetInt(4556)
            );
            deadline = new DateTime(
                ValueTable.GetInt(4560),
                ValueTable.GetInt(4564),
                ValueTable.GetInt(4568)
            );
            lastSceneName = string.Empty;
            isSoundOn = ValueTable.GetInt(4572) != 0;
            rank = PlayerProfile.Rank;
            rankPoints = PlayerProfile.Experience;
            // The index into each profile collection comes from a table entry, so that entry must
            // be a valid index or key for the collection or this line throws.
            primaryWeaponId = PlayerProfile.Achievements[ValueTable.GetInt(4576)];
            secondaryWeaponId = PlayerProfile.Achievements[ValueTable.GetInt(4580)];
            mediKitCount = PlayerProfile.Lives;
            explosionCount = PlayerProfile.Gems;
            primaryAmmoClips = PlayerProfile.Upgrades[ValueTable.GetInt(4584)];
            secondaryAmmoClips = PlayerProfile.Upgrades[ValueTable.GetInt(4588)];
            grenadeAmmoClips = PlayerProfile.Upgrades[ValueTable.GetInt(4592)];
            // Fresh empty containers; LoadFromWorld later fills these same objects instead of
            // replacing them.
            killCounts = new System.Collections.Generic.List<LabeledAmount>();
            stats = new LevelStateBuffer();
            seed = PlayerProfile.SaveVersion;
            pendingEvents = new System.Collections.Generic.List<string>();
            completedEvents = new System.Collections.Generic.List<string>();
            inventory = new FlagSnapshot();
            playerName = 
                StringTable.GetString(
                    5766
                );
        }

        /// <summary>
        /// Each property below passes straight through to its field; setting a collection or buffer
        /// property swaps the object that LoadFromWorld fills and SaveToWorld reads, and setting
        /// Stats or Inventory to null makes both methods throw.
        /// </summary>
        public bool TutorialSeen
        {
            get { return tutorialSeen; }
            set { tutorialSeen = value; }
        }

        public bool IntroPlayed
        {
            get { return introPlayed; }
            set { introPlayed = value; }
        }

        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public bool GodMode
        {
            get { return godMode; }
            set { godMode = value; }
        }

        public bool HardMode
        {
            get { return hardMode; }
            set { hardMode = value; }
        }

        public DateTime SessionStart
        {
            get { return sessionStart; }
            set { sessionStart = value; }
        }

        public DateTime LastSaved
        {
            get { return lastSaved; }
            set { lastSaved = value; }
        }

        public int DayCount
        {
            get { return dayCount; }
            set { dayCount = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public DateTime Deadline
        {
            get { return deadline; }
            set { deadline = value; }
        }

        /// <summary>
        /// Must not be set to null, because SaveToWorld calls Equals on it.
        /// </summary>
        public string LastSceneName
        {
            get { return lastSceneName; }
            set { lastSceneName = value; }
        }

        public bool IsSoundOn
        {
            get { return isSoundOn; }
            set { isSoundOn = value; }
        }

        public bool IsAutoAim
        {
            get { return isAutoAim; }
            set { isAutoAim = value; }
        }

        public Constants.PlayerRanks Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        public int RankPoints
        {
            get { return rankPoints; }
            set { rankPoints = value; }
        }

        public int PrimaryWeaponId
        {
            get { return primaryWeaponId; }
            set { primaryWeaponId = value; }
        }

        public int SecondaryWeaponId
        {
            get { return secondaryWeaponId; }
            set { secondaryWeaponId = value; }
        }

        public int MediKitCount
        {
            get { return mediKitCount; }
            set { mediKitCount = value; }
        }

        public int ExplosionCount
        {
            get { return explosionCount; }
            set { explosionCount = value; }
        }

        public int PrimaryAmmoClips
        {
            get { return primaryAmmoClips; }
            set { primaryAmmoClips = value; }
        }

        public int SecondaryAmmoClips
        {
            get { return secondaryAmmoClips; }
            set { secondaryAmmoClips = value; }
        }

        public int GrenadeAmmoClips
        {
            get { return grenadeAmmoClips; }
            set { grenadeAmmoClips = value; }
        }

        /// <summary>
        /// Labels must be unique, since SaveToWorld adds them as dictionary keys and Dictionary.Add
        /// throws on a duplicate.
        /// </summary>
        public System.Collections.Generic.List<LabeledAmount>
            KillCounts
        {
            get { return killCounts; }
            set { killCounts = value; }
        }

        public LevelStateBuffer Stats
        {
            get { return stats; }
            set { stats = value; }
        }

        public uint Seed
        {
            get { return seed; }
            set { seed = value; }
        }

        public bool IsRanked
        {
            get { return isRanked; }
            set { isRanked = value; }
        }

        public System.Collections.Generic.List<string> PendingEvents
        {
            get { return pendingEvents; }
            set { pendingEvents = value; }
        }

        public System.Collections.Generic.List<string> CompletedEvents
        {
            get { return completedEvents; }
            set { completedEvents = value; }
        }

        public bool IsHardcore
        {
            get { return isHardcore; }
            set { isHardcore = value; }
        }

        public bool ShowHints
        {
            get { return showHints; }
            set { showHints = value; }
        }

        public int Difficulty
        {
            get { return difficulty; }
            set { difficulty = value; }
        }

        public int TimeLimit
        {
            get { return timeLimit; }
            set { timeLimit = value; }
        }

        public FlagSnapshot Inventory
        {
            get { return inventory; }
            set { inventory = value; }
        }

        public string PlayerName
        {
            get { return playerName; }
            set { playerName = value; }
        }

        /// <summary>
        /// When the last Facebook and Twitter shares were made.
        /// </summary>
        public DateTime SocialTime { get; set; }

        /// <summary>
        /// SocialTime, TwitterTime and the four properties below are auto-properties that
        /// LoadFromWorld, SaveToWorld and ResetToDefaults never touch.
        /// </summary>
        public DateTime TwitterTime { get; set; }

        public bool Pending { get; set; }

        public bool IsDirty { get; set; }

        public int CurrentPage { get; set; }

        public int CurrentIndex { get; set; }

        /// <summary>
        /// Reads the live game state into the snapshot, overwriting every field that SaveToWorld
        /// writes back; lists and nested buffers are refilled in place.
        /// </summary>
        public void LoadFromWorld()
        {
            // Both dates take today rather than a value from the world, so a Load followed by a
            // Save writes today into StartDate and LastDailyReset.
            sessionStart = DateTime.Today;
            lastSaved = sessionStart;

            dayCount = PlayerController.Instance.LoginStreak;
            lastSceneName = Localizer2.Instance.CurrentLanguage;

            isSoundOn =
                CheckpointManager.Instance.IsPrimaryUnlocked;

            isAutoAim = PlayerController.Instance.IsMuted;

            rank = PlayerController.Instance.Rank;

            rankPoints = PlayerController.Instance.Experience;
            // Reading and writing take their indexes from different table entries, so a value read
            // here lands back in the same slot on save only if both entries yield the same index.
            primaryWeaponId =
                PlayerController.Instance.InventoryCounts[
                    ValueTable.GetInt(4352)
                ];
            secondaryWeaponId =
                PlayerController.Instance.InventoryCounts[
                    ValueTable.GetInt(4356)
                ];
            mediKitCount = PlayerController.Instance.MediKitCounter;
            explosionCount = PlayerController.Instance.ExplosionCounter;
            primaryAmmoClips = PlayerController.Instance.CurrentAmmoClips[
                ValueTable.GetInt(4360)
            ];
            secondaryAmmoClips = PlayerController.Instance.CurrentAmmoClips[
                ValueTable.GetInt(4364)
            ];
            grenadeAmmoClips = PlayerController.Instance.CurrentAmmoClips[
                ValueTable.GetInt(4368)
            ];

            // List order follows the dictionary's enumeration order.
            CopyToList(
                PlayerController.Instance.NamedCounters,
                ref killCounts
            );
            // Buffer captures its own state; stats must be non-null here.
            stats.CaptureState();

            // Queues are copied front to back without being drained.
            CopyQueueToList(
                AudioPlayer.Notifier.PendingEvents,
                ref pendingEvents
            );
            CopyQueueToList(
                AudioPlayer.Notifier.CompletedEvents,
                ref completedEvents
            );

            seed = PlayerController.Instance
                .RandomSeed;
            isRanked =
                PlayerController.Instance.IsTutorialDone;

            isHardcore =
                PlayerController.Instance.VibrationEnabled;
            showHints =
                PlayerController.Instance.NotificationsEnabled;
            difficulty =
                ContentLoader.Instance.SavedPosition;
            timeLimit =
                PlayerController.Instance.GemCount;

            inventory.CaptureState();
        }

        /// <summary>
        /// Pushes the snapshot into the live singletons, mostly by direct assignment; counters with
        /// Add methods receive deltas, and collections are cleared and refilled.
        /// </summary>
        public void SaveToWorld()
        {
            PlayerController.Instance.StartDate =
                sessionStart;
            PlayerController.Instance.LastDailyReset =
                lastSaved;

            PlayerController.Instance.LoginStreak =
                dayCount;
            
            // An empty language falls back to the current one and is stored in the field, so the
            // snapshot records what was applied.
            if (lastSceneName.Equals(string.Empty))
            {
                lastSceneName =
                    Localizer2.Instance.CurrentLanguage;
            }
            
            Localizer2.Instance.SetLanguage(
                lastSceneName
            );
            PlayerController.Instance.IsMuted =
                isAutoAim;

            // The flag picks which of the two CheckpointManager calls runs; no property is
            // assigned.
            if (isSoundOn)
            {
                CheckpointManager.Instance.EnablePrimary();
            }
            else
            {
                CheckpointManager.Instance.DisablePrimary();
            }

            PlayerController.Instance.Rank =
                rank;

            PlayerController.Instance.Experience =
                rankPoints;
            PlayerController.Instance.InventoryCounts[ValueTable.GetInt(4372)] =
                primaryWeaponId;
            PlayerController.Instance.InventoryCounts[ValueTable.GetInt(4376)] =
                secondaryWeaponId;
            // Passes the gap between snapshot and live counter: a snapshot of 5 with a live 3
            // passes 2, and a snapshot of 1 with a live 4 passes -3.
            PlayerController.Instance.AddMediKits(
                mediKitCount - PlayerController.Instance.MediKitCounter
            );
            PlayerController.Instance.AddExplosions(
                explosionCount - PlayerController.Instance
                    .ExplosionCounter
            );
            PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(4380)] = primaryAmmoClips;
            PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(4384)] = secondaryAmmoClips;
            PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(4388)] = grenadeAmmoClips;

            // The local holds the object NamedCounters returned; the helper clears and refills
            // that object and never assigns through the ref, so no setter runs.
            var namedCounters = PlayerController.Instance.NamedCounters;

            // A duplicate label throws ArgumentException after the dictionary has been cleared,
            // leaving it partly filled.
            CopyToDictionary(
                killCounts, ref 
                    namedCounters
            );
            stats.RestoreState();

            // As with the counters, the helper refills the queue objects these properties return.
            var pendingQueue = AudioPlayer.Notifier.PendingEvents;
            var completedQueue = AudioPlayer.Notifier.CompletedEvents;

            CopyListToQueue(
                pendingEvents,
                ref pendingQueue
            );
            CopyListToQueue(
                completedEvents,
                ref completedQueue
            );

            PlayerController.Instance.RandomSeed = seed;
            PlayerController.Instance.IsTutorialDone = isRanked;

            PlayerController.Instance.VibrationEnabled = isHardcore;
            PlayerController.Instance.NotificationsEnabled = showHints;
            ContentLoader.Instance.SavedPosition = difficulty;
            PlayerController.Instance.GemCount = timeLimit;
            
            // Inventory is restored last, after every other value.
            inventory.RestoreState();
        }

        /// <summary>
        /// Resets fields from table entries and PlayerProfile, clears world flags, then applies
        /// everything through SaveToWorld and removes any backup; lastSceneName, seed, isRanked,
        /// difficulty and both event lists are not reset and are written back as they stand.
        /// </summary>
        public void ResetToDefaults()
        {
            tutorialSeen = 
                ValueTable.GetInt(4392) != 0;
            
            introPlayed =
                ValueTable.GetInt(4396) != 0;
            
            volume = DefaultSettings.DefaultDelay;
            health = 
                ValueTable.GetInt(4400);
            
            godMode = 
                ValueTable.GetInt(4404) != 0;
            
            hardMode = ValueTable.GetInt(4408) != 0;
            
            // SaveToWorld then writes today into StartDate and LastDailyReset.
            sessionStart = DateTime.Today;
            lastSaved = DateTime.Today;
            
            dayCount = 
                ValueTable.GetInt(4412);
            
            startDate = new DateTime(
                ValueTable.GetInt(4416),
                ValueTable.GetInt(4420),
                ValueTable.GetInt(4424)
            );
            endDate = new DateTime(
                ValueTable.GetInt(4428), 
                ValueTable.GetInt(4432), 
                ValueTable.GetInt(4436)
            );
            deadline = new DateTime(
                ValueTable.GetInt(4440),
                ValueTable.GetInt(4444),
                ValueTable.GetInt(4448)
            );
            
            isSoundOn =
                ValueTable.GetInt(4452) != 0;
            isAutoAim =
                ValueTable.GetInt(4456) != 0;
            
            // Reads the same profile values as the constructor, with its own table entries for the
            // indexes.
            rank = PlayerProfile.Rank;
            
            rankPoints = PlayerProfile.Experience;
            primaryWeaponId =
                PlayerProfile.Achievements[ValueTable.GetInt(4460)];
            secondaryWeaponId =
                PlayerProfile.Achievements[ValueTable.GetInt(4464)];
            mediKitCount = PlayerProfile.Lives;
            explosionCount = PlayerProfile.Gems;
            primaryAmmoClips =
                PlayerProfile.Upgrades[
                    ValueTable.GetInt(4468)
                ];
            secondaryAmmoClips =
                PlayerProfile.Upgrades[
                    ValueTable.GetInt(4472)
                ];
            grenadeAmmoClips =
                PlayerProfile.Upgrades[
                    ValueTable.GetInt(4476)
                ];

            // Clearing this list makes SaveToWorld empty the live NamedCounters dictionary.
            killCounts.Clear();
            // Stats and inventory become new objects, so references taken earlier through Stats or
            // Inventory still point to the old ones, and SaveToWorld restores from the new,
            // unfilled buffers.
            stats = null;
            stats = new LevelStateBuffer();
            
            isHardcore = ValueTable.GetInt(4480) != 0;
            
            showHints = ValueTable.GetInt(4484) != 0;
            
            timeLimit =
                ValueTable.GetInt(4488);
            
            inventory = null;
            inventory = new FlagSnapshot();

            // Walks GameData.Instance.Flags from a table-supplied start with a table-supplied
            // step, setting each visited flag to the same table-derived bool; the step must be
            // positive for the loop to end.
            for (var accessIndex = ValueTable.GetInt(4492);
                accessIndex <
                GameData.Instance.Flags
                    .Length;
                accessIndex += ValueTable.GetInt(4500))
            {
                GameData.Instance
                    .Flags[
                        accessIndex] =
                        ValueTable.GetInt(4496) != 0;
            }

            // Must follow every reset above, since it pushes the fields into the world; calling it
            // earlier would write the old values.
            SaveToWorld();
            
            // The backup is deleted only if one exists, and only after the reset has been applied.
            if (SaveManager.Instance.BackupExists())
            {
                SaveManager.Instance.DeleteBackup();
            }
        }

        /// <summary>
        /// Clears target and adds one LabeledAmount per entry; the ref is never reassigned, so the
        /// caller's list object is refilled, and an empty dictionary leaves it empty.
        /// </summary>
        private void CopyToList(
            System.Collections.Generic.Dictionary<string, int> source,
            ref System.Collections.Generic.List<LabeledAmount> target

        )
        {
            target.Clear();
            
            foreach (var keyValuePair in source)
            {
                target.Add(new LabeledAmount(keyValuePair.Key, keyValuePair.Value));
            }
        }

        /// <summary>
        /// Clears target, then adds one entry per visited item, starting and stepping by
        /// table-supplied values.
        /// </summary>
        private void CopyToDictionary(
            System.Collections.Generic.List<LabeledAmount> source,
            ref System.Collections.Generic.Dictionary<string, int> target
        )
        {
            target.Clear();
            for (var index = ValueTable.GetInt(4504); index < source.Count; index += ValueTable.GetInt(4508))
            {
                target.Add(
                    source[index].Label,
                    source[index].Amount
                );
            }
        }

        /// <summary>
        /// Foreach over a Queue yields items oldest first without dequeuing, so the source queue is
        /// left intact.
        /// </summary>
        private void CopyQueueToList(
            System.Collections.Generic.Queue<string> source,
            ref System.Collections.Generic.List<string> target
        )
        {
            target.Clear();
            foreach (var initializer in source)
            {
                target.Add(initializer);
            }
        }

        /// <summary>
        /// Clears target and enqueues items in list order from the table-supplied start and step,
        /// so the earliest item visited ends up at the front; the list is unchanged.
        /// </summary>
        private void CopyListToQueue(
            System.Collections.Generic.List<string> source,
            ref System.Collections.Generic.Queue<string> target
        )
        {
            target.Clear();
            for (var index = ValueTable.GetInt(4512); index < source.Count; index += ValueTable.GetInt(4516))
            {
                target.Enqueue(source[index]);
            }
        }
    }
}
