using System.Collections.Generic;
using UnityEngine;

namespace Gameplay {
    /// <summary>
    /// Global access to the player's state through a singleton.
    /// </summary>
    public sealed partial class PlayerController : MonoBehaviour {

        private int score;
        private Constants.PlayerRanks rank;
        private int experience;

        /// <summary>
        /// Length comes from the value table; every per-item count lives here, and callers reach
        /// the same array through InventoryCounts.
        /// </summary>
        private int[] inventoryCounts = new int[ValueTable.GetInt(58991)];
        private Dictionary<string, int> namedCounters = new Dictionary<string, int>();

        private bool isGameLoaded;
        private System.DateTime startDate;
        private System.DateTime lastDailyReset;
        private bool dailyBonusReady;
        private int loginStreak;
        private bool isMuted;

        /// <summary>
        /// Per-index stock that LoadBaseStock refills from DamageTable.BaseDamage and the bonus
        /// steps then raise in place.
        /// </summary>
        private int[] ammoStock = new int[ValueTable.GetInt(58995)];

        private uint randomSeed;

        private bool isTutorialDone;
        private bool soundEnabled;
        private bool musicEnabled;
        private bool vibrationEnabled;
        private bool notificationsEnabled;

        /// <summary>
        /// The starting coin amount is read from the value table when the component is created, not
        /// set later.
        /// </summary>
        private int coinCount = ValueTable.GetInt(58999);
        private int gemCount;

        private bool[] unlockedWeapons = new bool[ValueTable.GetInt(59003)];
        /// <summary>
        /// Sized and filled in the constructor from the table entries starting at key 59011.
        /// </summary>
        private int[] maxAmmoLimits;
        private int maxMediKits = ValueTable.GetInt(59028);
        private int[] ammoCapacities = new int[ValueTable.GetInt(59032)];
        /// <summary>
        /// Three entries are set in the constructor at indices read from the table; all other
        /// entries stay 0.
        /// </summary>
        private int[] weaponSlots;
        /// <summary>
        /// Filled by InitializeWeapons during Awake, so entries are null until then.
        /// </summary>
        private WeaponLoadout[] weaponPresets = new WeaponLoadout[ValueTable.GetInt(59064)];
        private int maxExplosions = ValueTable.GetInt(59068);

        private WeaponLoadout specialLoadout;

        /// <summary>
        /// Stays null until LoadSave creates it, which ResetState checks before using it.
        /// </summary>
        public RoundStats roundStats;

        private int mediKitCounter;
        /// <summary>
        /// Created in Awake with one entry per weapon preset and changed at run time by AddAmmo.
        /// </summary>
        private int[] currentAmmoClips;
        private int explosionCounter;

        /// <summary>
        /// The field initializers above have already run, so these table reads only fill the arrays
        /// that need indexed writes.
        /// </summary>
        public PlayerController() {
            maxAmmoLimits = new int[ValueTable.GetInt(59007)];
            ValueTable.Fill(maxAmmoLimits, 59011);

            weaponSlots = new int[ValueTable.GetInt(59036)];
            weaponSlots[ValueTable.GetInt(59040)] = ValueTable.GetInt(59044);
            weaponSlots[ValueTable.GetInt(59048)] = ValueTable.GetInt(59052);
            weaponSlots[ValueTable.GetInt(59056)] = ValueTable.GetInt(59060);
        }

        #region Properties
        /// <summary>
        /// Set only in Awake, so Instance is null before the first Awake and points to the latest
        /// component if more than one wakes.
        /// </summary>
        private static PlayerController instance = null;
        public static PlayerController Instance {
            get { return instance; }
        }

        /// <summary>
        /// These getters hand out the live arrays, so a caller writing into them changes the
        /// controller's own data.
        /// </summary>
        public int[] MaxAmmoLimits { get { return maxAmmoLimits; } }
        public int MaxMediKits { get { return maxMediKits; } }
        public int[] AmmoCapacities { get { return ammoCapacities; } }
        public int[] WeaponSlots { get { return weaponSlots; } }
        public WeaponLoadout[] WeaponPresets { get { return weaponPresets; } }
        public int MaxExplosions { get { return maxExplosions; } }
        public WeaponLoadout SpecialLoadout { get { return specialLoadout; } }

        public int Score {
            get { return score; }
            set { score = value; }
        }

        public Constants.PlayerRanks Rank {
            get { return rank; }
            set { rank = value; }
        }

        /// <summary>
        /// Adds experience; once the threshold of the current rank is passed the rank goes up and the rank-up is reported.
        /// </summary>
        public int Experience {
            get { return experience; }
            set {
                // At the rank that matches this table value the assignment is ignored, so
                // experience stops changing there.
                if ((int) rank == ValueTable.GetInt(57747))
                    return;

                experience = value;

                // Only one rank step is taken per assignment, even when the new value passes
                // several thresholds; (int) rank must be a valid index into RankThresholds.Scores.
                if (experience > RankThresholds.Scores[(int) rank]) {
                    if ((int) rank != ValueTable.GetInt(57751)) {
                        // The threshold is subtracted so progress carries over: with a threshold
                        // of 100, setting 130 leaves 30 toward the next rank.
                        experience -= RankThresholds.Scores[(int) rank];
                    }
                    rank = (Constants.PlayerRanks) ((int) rank + ValueTable.GetInt(57755));
                    // The rank has already been raised here, so the stock is rebuilt for the new
                    // rank before the event is logged.
                    RecalculateStock();

                    // The event carries the new rank's name and the current index of the saved
                    // player.
                    AnalyticsManager.Instance.LogEvent(StringTable.Get(17362), rank.ToString(), SaveManager.Instance.Player.CurrentIndex.ToString());
                }
            }
        }

        public int[] InventoryCounts {
            get { return inventoryCounts; }
            set { inventoryCounts = value; }
        }

        public Dictionary<string, int> NamedCounters {
            get { return namedCounters; }
            set { namedCounters = value; }
        }

        public int MediKitCounter {
            get { return mediKitCounter; }
            private set { mediKitCounter = value; }
        }

        public int[] CurrentAmmoClips {
            get { return currentAmmoClips; }
            set { currentAmmoClips = value; }
        }

        public int ExplosionCounter {
            get { return explosionCounter; }
            private set { explosionCounter = value; }
        }

        public bool IsGameLoaded {
            get { return isGameLoaded; }
            set { isGameLoaded = value; }
        }

        public System.DateTime StartDate {
            get { return startDate; }
            set { startDate = value; }
        }

        public System.DateTime LastDailyReset {
            get { return lastDailyReset; }
            set { lastDailyReset = value; }
        }

        public bool DailyBonusReady {
            get { return dailyBonusReady; }
            set { dailyBonusReady = value; }
        }

        public int LoginStreak {
            get { return loginStreak; }
            set { loginStreak = value; }
        }

        public bool IsMuted {
            get { return isMuted; }
            set { isMuted = value; }
        }

        public int[] AmmoStock {
            get { return ammoStock; }
        }

        public uint RandomSeed {
            get { return randomSeed; }
            set { randomSeed = value; }
        }

        public bool IsTutorialDone {
            get { return isTutorialDone; }
            set { isTutorialDone = value; }
        }

        public bool SoundEnabled {
            get { return soundEnabled; }
            set { soundEnabled = value; }
        }

        public bool MusicEnabled {
            get { return musicEnabled; }
            set { musicEnabled = value; }
        }

        public bool VibrationEnabled {
            get { return vibrationEnabled; }
            set { vibrationEnabled = value; }
        }

        public bool NotificationsEnabled {
            get { return notificationsEnabled; }
            set { notificationsEnabled = value; }
        }

        public int CoinCount {
            get { return coinCount; }
            set { coinCount = value; }
        }

        public int GemCount {
            get { return gemCount; }
            set { gemCount = value; }
        }

        public bool[] UnlockedWeapons {
            get { return unlockedWeapons; }
        }
        #endregion

        void Awake() {
            instance = this;

            // Only the length of WeaponPresets matters here, so it can be read before
            // InitializeWeapons fills the entries; PlayerProfile.Upgrades must have at least this
            // many entries.
            CurrentAmmoClips = new int[WeaponPresets.Length];
            for (int i = ValueTable.GetInt(57759); i < CurrentAmmoClips.Length; i += ValueTable.GetInt(57763)) {
                CurrentAmmoClips[i] = PlayerProfile.Upgrades[i];
            }

            // Runs after the clip array exists, and fills weaponPresets for later calls such as
            // AddAmmo.
            InitializeWeapons();
        }

        /// <summary>
        /// Each preset block spans 188 table keys: a slot key, then a 184-key loadout, which is why
        /// the five keys step by 188.
        /// </summary>
        private void InitializeWeapons() {
            AddWeaponPreset(57767);
            AddWeaponPreset(57955);
            AddWeaponPreset(58143);
            AddWeaponPreset(58331);
            AddWeaponPreset(58519);
            // The special loadout block at 58707 has no slot key of its own; its slot is taken
            // from its weapon type below, and that type must be below the preset array length.
            specialLoadout = CreateLoadout(58707);
            // The turret is the sixth weapon: the level save keeps ammunition slots 1 to 5.
            weaponPresets[(int) specialLoadout.WeaponType] = specialLoadout;
        }

        /// <summary>
        /// Reads the slot of a weapon and stores the loadout that follows it in the table.
        /// </summary>
        private void AddWeaponPreset(int key) {
            int slot = ValueTable.GetInt(key);
            // With key 57767, the slot is read at 57767 and the loadout starts at 57771.
            weaponPresets[slot] = CreateLoadout(key + 4);
        }

        /// <summary>
        /// Builds a loadout of four firing modes from consecutive table entries.
        /// </summary>
        private WeaponLoadout CreateLoadout(int key) {
            int weaponType = ValueTable.GetInt(key);
            // The array length comes from the table; each of the four mode indices read below must
            // fall inside it, and a repeated index overwrites the earlier mode.
            FireSettings[] fireModes = new FireSettings[ValueTable.GetInt(key + 4)];
            for (int mode = 0; mode < 4; mode++) {
                // Each mode takes 44 keys: an index key plus ten settings 4 keys apart, so for a
                // loadout at 57771 the modes start at 57779, 57823, 57867 and 57911.
                int modeKey = key + 8 + mode * 44;
                fireModes[ValueTable.GetInt(modeKey)] = CreateFireSettings(modeKey + 4);
            }
            return new WeaponLoadout((Constants.WeaponTypes) weaponType, fireModes);
        }

        private FireSettings CreateFireSettings(int key) {
            // Reads ten values 4 keys apart; the two int entries become bool by testing for
            // nonzero.
            return new FireSettings(
                (Constants.WeaponTypes) ValueTable.GetInt(key),
                ValueTable.GetInt(key + 4),
                ValueTable.GetInt(key + 8),
                ValueTable.GetFloat(key + 12),
                ValueTable.GetInt(key + 16) != 0,
                ValueTable.GetFloat(key + 20),
                ValueTable.GetFloat(key + 24),
                (Constants.ProjectileTypes) ValueTable.GetInt(key + 28),
                ValueTable.GetInt(key + 32),
                ValueTable.GetInt(key + 36) != 0);
        }

        public void ResetState() {
            // Score is set from the table rather than cleared, and the stock is rebuilt from base
            // values before the rank bonus is added.
            score = ValueTable.GetInt(58891);

            // roundStats can be null before LoadSave has run; ResetState then skips the round
            // reset.
            if (roundStats != null) {
                roundStats.ResetRound();
            }
            LoadBaseStock();
            ApplyRankBonus();

            // Called last, after the score, round and stock have all been reset.
            GameData.Instance.OnStateReset();
        }

        public void LoadSave() {
            // The first call creates the round statistics and later calls reuse the same object
            // after resetting it.
            if (roundStats == null) {
                roundStats = new RoundStats();
            } else {
                roundStats.ResetRound();
            }

            LevelSnapshot snapshot = SaveManager.Instance.Level;

            // The snapshot fields map across names: Stage goes into score, Lives into
            // roundStats.Stage.
            score = snapshot.Stage;
            roundStats.Stage = snapshot.Lives;
            // Copies as many entries as roundStats.pageWeights holds, so snapshot.ItemIds must be
            // at least that long.
            for (int i = ValueTable.GetInt(58895); i < roundStats.pageWeights.Length; i += ValueTable.GetInt(58899)) {
                roundStats.pageWeights[i] = snapshot.ItemIds[i];
            }

            LoadBaseStock();
            // The rank bonus must follow LoadBaseStock; applied to the old stock it would stack on
            // earlier bonuses.
            ApplyRankBonus();

            GameData.Instance.OnStateLoaded();

            // Marked loaded only after GameData has been told the state was loaded.
            isGameLoaded = ValueTable.GetInt(58903) != 0;
        }

        public void AddScore() {
            score += ValueTable.GetInt(58907);
        }

        /// <summary>
        /// Increments the counter stored under the given name.
        /// </summary>
        /// <param name="name">Name of the counter</param>
        public void IncrementNamedCounter(string name) {
            int count;

            // For a name not yet stored, TryGetValue leaves count at 0, so a new counter starts
            // from the step added below; a null name makes the dictionary throw.
            namedCounters.TryGetValue(name, out count);

            // Removing and adding again leaves the dictionary holding one entry for the name with
            // the new count.
            namedCounters.Remove(name);

            count += ValueTable.GetInt(58915);

            namedCounters.Add(name, count);
        }

        /// <summary>
        /// Gets the counter stored under the given name.
        /// </summary>
        /// <param name="name">Name of the counter</param>
        /// <returns>Value of the counter</returns>
        public int GetNamedCounter(string name) {
            int count;

            // A missing name yields 0; AddAmmo relies on this, using the weapon type's name as a
            // level index.
            namedCounters.TryGetValue(name, out count);

            return count;
        }

        /// <summary>
        /// Changes the medi kit count, kept between the lower limit and <see cref="MaxMediKits"/>.
        /// </summary>
        /// <param name="amount">Value to be added or decreased.</param>
        public void AddMediKits(int amount) {
            // The upper cap is applied last, so it wins: with a maximum of 5, a count of 3 plus 4
            // gives 5.
            MediKitCounter = Mathf.Min(Mathf.Max(ValueTable.GetInt(58923), MediKitCounter + amount), maxMediKits);
        }

        /// <summary>
        /// Changes the ammo of a weapon, kept below the magazine size of its current firing mode.
        /// </summary>
        /// <param name="weaponType">Weapon identifier.</param>
        /// <param name="amount">Value to be added or decreased.</param>
        public void AddAmmo(Constants.WeaponTypes weaponType, int amount) {
            // A clip below this table value is left untouched, so the call does nothing for that
            // weapon.
            if (CurrentAmmoClips[(int) weaponType] >= ValueTable.GetInt(58927)) {
                // The cap is the magazine size of the level chosen by the named counter for this
                // weapon type's name; that counter must be a valid index into the preset's Levels.
                CurrentAmmoClips[(int) weaponType] = Mathf.Min(Mathf.Max(ValueTable.GetInt(58931), CurrentAmmoClips[(int) weaponType] + amount), WeaponPresets[(int) weaponType].Levels[Instance.GetNamedCounter(weaponType.ToString())].magazineSize);
            }
        }

        /// <summary>
        /// Changes the explosion count, kept below <see cref="MaxExplosions"/>.
        /// </summary>
        /// <param name="amount">Value to be added or decreased.</param>
        public void AddExplosions(int amount) {
            // Same clamp as AddMediKits, with MaxExplosions as the upper bound.
            ExplosionCounter = Mathf.Min(Mathf.Max(ValueTable.GetInt(58935), ExplosionCounter + amount), MaxExplosions);
        }

        /// <summary>
        /// Handles the number of days played over time as a streak.
        /// </summary>
        public void UpdateDailyBonus() {
            // Days are counted from startDate, not from the last reset, and the cast truncates, so
            // 2.9 elapsed days count as 2.
            System.TimeSpan elapsed = System.DateTime.Now.Subtract(startDate);

            int days = (int) elapsed.TotalDays;

            // Runs at most once per local calendar day, because LastDailyReset is set to today's
            // midnight below.
            if (lastDailyReset != System.DateTime.Today) {
                // Only an exact match with this table value extends the streak; any other day
                // count restarts it at the table's start value.
                if (days == ValueTable.GetInt(58939))
                    loginStreak += ValueTable.GetInt(58943);
                else
                    loginStreak = ValueTable.GetInt(58947);

                LastDailyReset = System.DateTime.Today;
                // The bonus flag is set from the table on each new day, whatever the streak did.
                dailyBonusReady = ValueTable.GetInt(58951) != 0;
            }
        }

        private float Percent(float value, float percent) {
            return value * percent / ValueTable.GetFloat(58955);
        }

        /// <summary>
        /// The product is computed before dividing, so the result truncates toward zero and large
        /// values can overflow int.
        /// </summary>
        private int Percent(int value, int percent) {
            return value * percent / ValueTable.GetInt(58959);
        }

        private void LoadBaseStock() {
            int[] baseValues = DamageTable.BaseDamage;
            // Only as many entries as BaseDamage holds are copied; ammoStock must be at least that
            // long, and any later entries keep their old values.
            for (int i = ValueTable.GetInt(58963); i < baseValues.Length; i += ValueTable.GetInt(58967)) {
                ammoStock[i] = baseValues[i];
            }
        }

        private void ApplyRankBonus() {
            for (int i = ValueTable.GetInt(58971); i < ammoStock.Length; i += ValueTable.GetInt(58975)) {
                // The bonus grows in step with the rank index, and is computed from the base value
                // because LoadBaseStock runs first.
                ammoStock[i] += Percent(ammoStock[i], Defaults.BonusPercent) * (int) rank;
            }
        }

        /// <summary>
        /// Works on the current stock without reloading base values, so each rank-up builds on the
        /// bonuses already applied.
        /// </summary>
        private void RecalculateStock() {
            ApplyBaseBonus();
            ApplyUpgradeBonus();
            ApplyWeaponBonus();
        }

        private void ApplyBaseBonus() {
            for (int i = ValueTable.GetInt(58979); i < ammoStock.Length; i += ValueTable.GetInt(58983)) {
                // Compounds with each call: if Percent gives 20 for a stock of 200, the entry
                // becomes 220, and the next call starts from 220.
                ammoStock[i] += Percent(ammoStock[i], Defaults.BonusPercent);
            }
        }
    }
}
