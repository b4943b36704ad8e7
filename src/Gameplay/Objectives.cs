/*
 * Defines game objectives as objects that each carry a kind, a group flag, a reward and a progress
 * counter, with every concrete value read from ValueTable by numeric key. ObjectiveFactory.Create
 * turns a Constants.ObjectiveType into a freshly built subclass whose constructor fills the four
 * protected fields of Objective. Start and Stop adjust the shared Progress, mostly its Increment.
 * Progress.Advance then folds Increment into Current according to Mode. Title and Description are
 * built from the kind through StringTable and Localizer2. Dispose drops the reward and progress
 * references, so the shown Start and Stop overrides must not run after it.
 */
using System;

namespace Gameplay
{
    /// <summary>
    /// Base for every objective: it holds the shared state, and subclasses supply the values in
    /// their constructors and the Start and Stop behaviour.
    /// </summary>
    public abstract class Objective : IDisposable
    {
        /// <summary>
        /// These three fields stay null in the base class until a subclass constructor assigns
        /// them. Prize, Group and Tracker return them as they are.
        /// </summary>
        protected Reward RewardData;
        protected ObjectiveFlag GroupData;
        protected Progress ProgressData;
        /// <summary>
        /// This field initializer runs before any derived constructor body. The subclasses shown
        /// overwrite TypeData, so this table value only holds for a subclass that leaves it alone.
        /// </summary>
        protected Constants.ObjectiveType TypeData = (Constants.ObjectiveType)ValueTable.Get(10092);

        /// <summary>
        /// The shown overrides touch only ProgressData: Start sets Increment (and Current for the
        /// round objectives), and Stop loads the value that a later Advance adds or assigns.
        /// </summary>
        public abstract void Start();
        public abstract void Stop();

        /// <summary>
        /// The integer value of TypeData is placed into a format pattern from StringTable, and the
        /// result is the key passed to the localizer. For example, a TypeData of 7 yields the
        /// pattern with 7 inserted, and that text is looked up.
        /// </summary>
        public string Title { get { return Localizer2.Instance.GetLocalizedString(string.Format(StringTable.Get(12498), (int)TypeData)); } }
        /// <summary>
        /// Same scheme as Title, using a different StringTable pattern, so both strings follow the
        /// current TypeData.
        /// </summary>
        public string Description { get { return Localizer2.Instance.GetLocalizedString(string.Format(StringTable.Get(12533), (int)TypeData)); } }
        public Reward Prize { get { return RewardData; } }
        public Constants.ObjectiveType ObjectiveKind { get { return TypeData; } }
        public ObjectiveFlag Group { get { return GroupData; } }
        public Progress Tracker { get { return ProgressData; } }

        /// <summary>
        /// Only the reward and progress are released: Prize and Tracker return null afterwards,
        /// while Group and ObjectiveKind keep their values. The shown subclass Start and Stop would
        /// throw a NullReferenceException once ProgressData is null.
        /// </summary>
        public void Dispose()
        {
            RewardData = null;
            ProgressData = null;
        }
    }

    /// <summary>
    /// Immutable pair of reward kind and amount, since the fields are written only in the
    /// constructor.
    /// </summary>
    public sealed class Reward
    {
        private CoroutineTarget kind;
        private uint amount;

        public Reward(CoroutineTarget kind, uint amount)
        {
            this.kind = kind;
            this.amount = amount;
        }

        public CoroutineTarget Kind { get { return kind; } }
        public uint Amount { get { return amount; } }
    }

    public sealed class Progress
    {
        /// <summary>
        /// None is the first member, so it has the value 0, which is the Mode of a Progress made
        /// with the parameterless constructor. Advance compares Mode's integer value with table
        /// entries rather than with these names.
        /// </summary>
        public enum ProgressMode
        {
            None,
            Accumulate,
            Assign
        }

        private uint current;
        private uint target;
        /// <summary>
        /// Pending amount that Advance either adds to Current or copies into it. Start and Stop in
        /// the objectives set it.
        /// </summary>
        private uint increment;
        /// <summary>
        /// Holds Current as it was just before the most recent Advance, so callers can compare old
        /// and new values.
        /// </summary>
        private uint previous;

        private ProgressMode mode;

        /// <summary>
        /// Leaves every counter at 0 and Mode at None.
        /// </summary>
        public Progress() {}

        /// <summary>
        /// Increment and Previous come from fixed table entries rather than parameters, so every
        /// Progress built here starts with the same pair.
        /// </summary>
        public Progress(uint initial, uint target, ProgressMode mode)
        {
            current = initial;
            this.target = target;
            increment = (uint)ValueTable.Get(10112);
            previous = (uint)ValueTable.Get(10116);
            this.mode = mode;
        }

        public uint Current { get { return current; } set { current = value; } }
        public uint Target { get { return target; } set { target = value; } }

        public uint Increment { get { return increment; } set { increment = value; } }
        public uint Previous { get { return previous; } set { previous = value; } }
        public ProgressMode Mode { get { return mode; } set { mode = value; } }


        /// <summary>
        /// Raises Current to Target, so the objective counts as done.
        /// </summary>
        public void Complete()
        {
            current = target;
        }

        /// <summary>
        /// The comparison is turned into 1 (still below Target) or 0, then checked against a table
        /// entry, so the result can be true only if that entry is 0 or 1. For example, Current 3
        /// and Target 10 give 1, which is true only when the entry equals 1.
        /// </summary>
        public bool IsInProgress()
        {
            return (current < target ? 1 : 0) == ValueTable.Get(10096);
        }


        /// <summary>
        /// Previous is always overwritten, even when Mode matches neither table entry and Current
        /// stays unchanged.
        /// </summary>
        public void Advance()
        {
            // Must run before Current changes, or Previous would equal the new value.
            previous = current;

            // First branch: accumulate. For example, Current 5 and Increment 3 give 8, and
            // Increment is then reset to a table value so the same amount is not added twice. The
            // uint addition is unchecked by default and wraps past uint.MaxValue. The else branch
            // instead replaces Current with Increment outright.
            if ((int)mode == ValueTable.Get(10100))
            {
                current += increment;
                increment = (uint)ValueTable.Get(10104);
            }
            else if ((int)mode == ValueTable.Get(10108))
                current = increment;
        }
    }

    /// <summary>
    /// Stateless, so a single instance can serve every call.
    /// </summary>
    public sealed class ObjectiveFactory
    {
        /// <summary>
        /// Each call builds a new object. Its constructor sets TypeData from ValueTable, so the
        /// returned ObjectiveKind comes from that table entry, not from the kind argument.
        /// </summary>
        public Objective Create(Constants.ObjectiveType kind)
        {
            switch (kind)
            {
                case Constants.ObjectiveType.Kill_Zombies_50_Pistol: return new ObjectiveSix();
                case Constants.ObjectiveType.Kill_Zombies_200_Pistol: return new ObjectiveStage12();
                case Constants.ObjectiveType.Kill_Zombies_750_Pistol: return new ObjectiveTen();
                case Constants.ObjectiveType.Kill_Zombies_50_Shotgun: return new ObjectiveSeven();
                case Constants.ObjectiveType.Kill_Zombies_200_Shotgun: return new ObjectiveStage13();
                case Constants.ObjectiveType.Kill_Zombies_750_Shotgun: return new ObjectiveEleven();
                case Constants.ObjectiveType.Kill_Zombies_100_Machinegun: return new ObjectiveStage7();
                case Constants.ObjectiveType.Kill_Zombies_500_Machinegun: return new ObjectiveThree();
                case Constants.ObjectiveType.Kill_Zombies_1000_Machinegun: return new ObjectiveStage3();
                case Constants.ObjectiveType.Kill_Zombies_100_Flamethrower: return new ObjectiveStage4();
                case Constants.ObjectiveType.Kill_Zombies_500_Flamethrower: return new ObjectiveThirteen();
                case Constants.ObjectiveType.Kill_Zombies_1000_Flamethrower: return new ObjectiveStage2();
                case Constants.ObjectiveType.Kill_Zombies_30_GGun: return new ObjectiveOne();
                case Constants.ObjectiveType.Kill_Zombies_100_GGun: return new ObjectiveStage5();
                case Constants.ObjectiveType.Kill_Zombies_50_Turret: return new ObjectiveEight();
                case Constants.ObjectiveType.Kill_Zombies_100_Turret: return new ObjectiveStage8();
                case Constants.ObjectiveType.Kill_Zombies_12_Mines: return new ObjectiveStage9();
                case Constants.ObjectiveType.Kill_Zombies_50_Mines: return new ObjectiveFive();
                case Constants.ObjectiveType.Kill_Zombies_50_Knife: return new ObjectiveFour();
                case Constants.ObjectiveType.Kill_Zombies_100_Knife: return new ObjectiveStage6();
                case Constants.ObjectiveType.Kill_Fat_1_Pistol: return new ObjectiveSlot10();
                case Constants.ObjectiveType.Kill_Fat_5_Pistol: return new ObjectiveSlot11();
                case Constants.ObjectiveType.Kill_Jumper_1_Pistol: return new ObjectiveSlot13();
                case Constants.ObjectiveType.Kill_Jumper_10_Pistol: return new ObjectiveSlot12();
                case Constants.ObjectiveType.Kill_Jumper_50_Pistol: return new ObjectiveStage1();
                case Constants.ObjectiveType.Kill_Zombies_3_Explosion: return new ObjectiveTwo();
                case Constants.ObjectiveType.Kill_Zombies_5_Explosion: return new ObjectiveNine();
                case Constants.ObjectiveType.Kill_Zombies_8_Explosion: return new ObjectiveTwelve();
                case Constants.ObjectiveType.Kill_Zombies_13_Explosion: return new ObjectiveStage10();
                case Constants.ObjectiveType.Kill_Zombies_15_Explosion: return new ObjectiveStage11();
                case Constants.ObjectiveType.Complete_Round_7: return new TimeObjective();
                case Constants.ObjectiveType.Complete_Round_14: return new CompleteRound14Objective();
                case Constants.ObjectiveType.Complete_Round_28: return new CompleteRound28Objective();
                case Constants.ObjectiveType.Complete_Round_36: return new CompleteRound36Objective();
                case Constants.ObjectiveType.Complete_Round_42: return new CompleteRound42Objective();
                case Constants.ObjectiveType.Complete_Round_56: return new ScoreObjective();
                case Constants.ObjectiveType.Upgrade_Pistol_ToLevel_2: return new FixedTextObjective();
                case Constants.ObjectiveType.Upgrade_Shotgun_ToLevel_2: return new ObjectiveVariantOne();
                case Constants.ObjectiveType.Upgrade_Machinegun_ToLevel_2: return new TextLengthShortObjective();
                case Constants.ObjectiveType.Upgrade_Flamethrower_ToLevel_2: return new TextLengthObjective();
                case Constants.ObjectiveType.Upgrade_Pistol_ToLevel_3: return new FixedTextAltObjective();
                case Constants.ObjectiveType.Upgrade_Shotgun_ToLevel_3: return new ObjectiveVariantTwo();
                case Constants.ObjectiveType.Upgrade_Machinegun_ToLevel_3: return new TextLengthLongObjective();
                case Constants.ObjectiveType.Upgrade_Flamethrower_ToLevel_3: return new TextLengthAltObjective();
                case Constants.ObjectiveType.Upgrade_AllGuns_ToLevel_4: return new ComputedValueObjective();
                case Constants.ObjectiveType.Get_1_Perfects: return new ExploreObjective();
                case Constants.ObjectiveType.Get_3_Perfects: return new EscortObjective();
                case Constants.ObjectiveType.Get_5_Perfects: return new StealthObjective();
                case Constants.ObjectiveType.Get_7_Perfects: return new BuildObjective();
                case Constants.ObjectiveType.Get_10_Perfects: return new RescueObjective();
                case Constants.ObjectiveType.Get_15_Perfects: return new SurvivalObjective();
                case Constants.ObjectiveType.Get_20_Perfects: return new CollectObjective();
                case Constants.ObjectiveType.Get_25_Perfects: return new DefeatObjective();
                case Constants.ObjectiveType.Kill_20_Fat: return new ObjectiveSlot01();
                case Constants.ObjectiveType.Kill_50_Fat: return new ObjectiveSlot06();
                case Constants.ObjectiveType.Kill_100_Fat: return new CraftObjective();
                case Constants.ObjectiveType.Kill_20_Jumpers: return new ObjectiveSlot02();
                case Constants.ObjectiveType.Kill_40_Jumpers: return new ObjectiveSlot05();
                case Constants.ObjectiveType.Kill_60_Jumpers: return new ObjectiveSlot07();
                case Constants.ObjectiveType.Kill_80_Jumpers: return new ObjectiveSlot08();
                case Constants.ObjectiveType.Kill_20_Runners: return new ObjectiveSlot03();
                case Constants.ObjectiveType.Kill_80_Runners: return new ObjectiveSlot09();
                case Constants.ObjectiveType.Kill_160_Runners: return new TradeObjective();
                case Constants.ObjectiveType.Kill_300_Runners: return new ObjectiveSlot04();
                case Constants.ObjectiveType.Buy_a_Clip: return new BuyClipObjective();
                case Constants.ObjectiveType.Use_a_Medikit: return new ObjectiveVariantSix();
                case Constants.ObjectiveType.Use_10_Medikits: return new ObjectiveVariantFive();
                case Constants.ObjectiveType.Use_an_Explosion: return new ObjectiveVariantSeven();
                case Constants.ObjectiveType.Use_10_Explosions: return new ObjectiveVariantFour();
                case Constants.ObjectiveType.Upgrade_some_Card: return new ObjectiveVariantThree();
                case Constants.ObjectiveType.Upgrade_3_Cards: return new LookupScanObjective();
                case Constants.ObjectiveType.Upgrade_4_Cards: return new AltLookupScanObjective();
                case Constants.ObjectiveType.Platinum_Objective: return new FixedValueObjective();
                // Kinds without a case give null, so callers must check before using the result.
                default: return null;
            }
        }
    }

    /// <summary>
    /// Stop copies Current into Increment, so a later Advance assigns Current to itself or adds it
    /// onto itself, depending on Mode.
    /// </summary>
    public sealed class BuyClipObjective : Objective 
    {
        public BuyClipObjective()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10124);
            GroupData = (ObjectiveFlag)ValueTable.Get(10128);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10132), (uint)ValueTable.Get(10136));
            ProgressData = new Progress((uint)ValueTable.Get(10140), (uint)ValueTable.Get(10144), (Progress.ProgressMode)ValueTable.Get(10148));
        }

        /// <summary>
        /// Gives Increment a starting value from the table before play.
        /// </summary>
        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.Get(10120);
        }

        public override void Stop()
        {
            ProgressData.Increment = ProgressData.Current;
        }
    }
    /// <summary>
    /// Start resets both Current and Increment from table entries, so progress from a previous run
    /// is discarded. Stop then loads the player's score into Increment for the next Advance.
    /// </summary>
    public sealed class CompleteRound14Objective : Objective
    {
        public CompleteRound14Objective()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10160);
            GroupData = (ObjectiveFlag)ValueTable.Get(10164);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10168), (uint)ValueTable.Get(10172));
            ProgressData = new Progress((uint)ValueTable.Get(10176), (uint)ValueTable.Get(10180), (Progress.ProgressMode)ValueTable.Get(10184));
        }

        public override void Start()
        {
            ProgressData.Current = (uint)ValueTable.Get(10156);
            ProgressData.Increment = (uint)ValueTable.Get(10152);
        }

        public override void Stop()
        {
            // PlayerController.Instance must exist when Stop runs. Its Score is cast to uint, and
            // Advance later adds or assigns it depending on Mode.
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
    /// <summary>
    /// Same Start and Stop pattern as CompleteRound14Objective, with its own table keys.
    /// </summary>
    public sealed class CompleteRound28Objective : Objective
    {
        public CompleteRound28Objective()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10196);
            GroupData = (ObjectiveFlag)ValueTable.Get(10200);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10204), (uint)ValueTable.Get(10208));
            ProgressData = new Progress((uint)ValueTable.Get(10212), (uint)ValueTable.Get(10216), (Progress.ProgressMode)ValueTable.Get(10220));
        }

        public override void Start()
        {
            ProgressData.Current = (uint)ValueTable.Get(10192);
            ProgressData.Increment = (uint)ValueTable.Get(10188);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
    /// <summary>
    /// Same Start and Stop pattern as CompleteRound14Objective, with its own table keys.
    /// </summary>
    public sealed class CompleteRound36Objective : Objective
    {
        public CompleteRound36Objective()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10232);
            GroupData = (ObjectiveFlag)ValueTable.Get(10236);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10240), (uint)ValueTable.Get(10244));
            ProgressData = new Progress((uint)ValueTable.Get(10248), (uint)ValueTable.Get(10252), (Progress.ProgressMode)ValueTable.Get(10256));
        }

        public override void Start()
        {
            ProgressData.Current = (uint)ValueTable.Get(10228);
            ProgressData.Increment = (uint)ValueTable.Get(10224);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
    /// <summary>
    /// Same Start and Stop pattern as CompleteRound14Objective, with its own table keys. Stop
    /// likewise requires PlayerController.Instance to be set.
    /// </summary>
    public sealed class CompleteRound42Objective : Objective
    {
        public CompleteRound42Objective()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.Get(10268);
            GroupData = (ObjectiveFlag)ValueTable.Get(10272);
            RewardData = new Reward((CoroutineTarget)ValueTable.Get(10276), (uint)ValueTable.Get(10280));
            ProgressData = new Progress((uint)ValueTable.Get(10284), (uint)ValueTable.Get(10288), (Progress.ProgressMode)ValueTable.Get(10292));
        }

        public override void Start()
        {
            ProgressData.Current = (uint)ValueTable.Get(10264);
            ProgressData.Increment = (uint)ValueTable.Get(10260);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)PlayerController.Instance.Score;
        }
    }
}
