/*
 * Thirteen objective classes that differ only in where they read: slot n owns a block 36 keys wide
 * starting at 10760 + 36 × (n − 1), so slot 05 starts at 10904 and slot 13 ends at 11224. The
 * constructor reads the seven descriptive keys once and builds fresh Reward and Progress objects.
 * Start and Stop later only overwrite ProgressData.Increment with the first or second key of the
 * block. Every read goes through ValueTable.GetValue, which loads the embedded table on its first
 * use and throws for a key the file does not hold.
 */
using System;

namespace Gameplay
{
    /// <summary>
    /// The fat, jumper and runner kill objectives. Each reads nine keys, 4 apart, from 10760 on:
    /// Start's step, Stop's step, type, group, reward kind, reward amount and the three Progress
    /// arguments.
    /// </summary>
    public sealed class ObjectiveSlot01 : Objective
    {
        /// <summary>
        /// Each int is cast straight to its target type, so an enum cast keeps a number that names
        /// no member, and a negative value becomes a large uint in an unchecked context. A missing
        /// or non-integer key makes the constructor throw, and the object is then never built.
        /// </summary>
        public ObjectiveSlot01()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10768);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10772);
            // Reward takes key 10776 as its kind and 10780 as its amount; Progress takes 10784,
            // 10788 and 10792 in that argument order.
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10776), (uint)ValueTable.GetValue(10780));
            ProgressData = new Progress((uint)ValueTable.GetValue(10784), (uint)ValueTable.GetValue(10788), (Progress.ProgressMode)ValueTable.GetValue(10792));
        }

        /// <summary>
        /// Writes key 10760 into the field that Stop also writes, so the increment in force is the
        /// one from whichever of the two ran last; type, group and reward stay as the constructor
        /// left them.
        /// </summary>
        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10760);
        }

        /// <summary>
        /// Key 10764 is the block's second key, 4 after Start's.
        /// </summary>
        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10764);
        }
    }

    /// <summary>
    /// Block 02 runs from Start's 10796 to the last Progress argument at 10828, which is slot 01's
    /// layout moved up by 36.
    /// </summary>
    public sealed class ObjectiveSlot02 : Objective
    {
        public ObjectiveSlot02()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10804);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10808);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10812), (uint)ValueTable.GetValue(10816));
            ProgressData = new Progress((uint)ValueTable.GetValue(10820), (uint)ValueTable.GetValue(10824), (Progress.ProgressMode)ValueTable.GetValue(10828));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10796);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10800);
        }
    }

    /// <summary>
    /// Block 03 covers 10832 to 10864; Start's key 10832 is slot 02's 10796 plus 36.
    /// </summary>
    public sealed class ObjectiveSlot03 : Objective
    {
        public ObjectiveSlot03()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10840);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10844);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10848), (uint)ValueTable.GetValue(10852));
            ProgressData = new Progress((uint)ValueTable.GetValue(10856), (uint)ValueTable.GetValue(10860), (Progress.ProgressMode)ValueTable.GetValue(10864));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10832);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10836);
        }
    }

    /// <summary>
    /// Block 04 covers 10868 to 10900; type is read at 10876, the third key of the block.
    /// </summary>
    public sealed class ObjectiveSlot04 : Objective
    {
        public ObjectiveSlot04()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10876);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10880);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10884), (uint)ValueTable.GetValue(10888));
            ProgressData = new Progress((uint)ValueTable.GetValue(10892), (uint)ValueTable.GetValue(10896), (Progress.ProgressMode)ValueTable.GetValue(10900));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10868);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10872);
        }
    }

    /// <summary>
    /// Block 05 covers 10904 to 10936; the table must hold all nine keys, or construction fails at
    /// the first one that is missing.
    /// </summary>
    public sealed class ObjectiveSlot05 : Objective
    {
        public ObjectiveSlot05()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10912);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10916);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10920), (uint)ValueTable.GetValue(10924));
            ProgressData = new Progress((uint)ValueTable.GetValue(10928), (uint)ValueTable.GetValue(10932), (Progress.ProgressMode)ValueTable.GetValue(10936));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10904);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10908);
        }
    }

    /// <summary>
    /// Block 06 covers 10940 to 10972; the reward pair sits at 10956 and 10960.
    /// </summary>
    public sealed class ObjectiveSlot06 : Objective
    {
        public ObjectiveSlot06()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10948);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10952);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10956), (uint)ValueTable.GetValue(10960));
            ProgressData = new Progress((uint)ValueTable.GetValue(10964), (uint)ValueTable.GetValue(10968), (Progress.ProgressMode)ValueTable.GetValue(10972));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10940);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10944);
        }
    }

    /// <summary>
    /// Block 07 covers 10976 to 11008; the Progress arguments come from 11000, 11004 and 11008.
    /// </summary>
    public sealed class ObjectiveSlot07 : Objective
    {
        public ObjectiveSlot07()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(10984);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(10988);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(10992), (uint)ValueTable.GetValue(10996));
            ProgressData = new Progress((uint)ValueTable.GetValue(11000), (uint)ValueTable.GetValue(11004), (Progress.ProgressMode)ValueTable.GetValue(11008));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10976);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(10980);
        }
    }

    /// <summary>
    /// Block 08 covers 11012 to 11044; Stop reads 11016, only 4 past Start's key.
    /// </summary>
    public sealed class ObjectiveSlot08 : Objective
    {
        public ObjectiveSlot08()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11020);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11024);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11028), (uint)ValueTable.GetValue(11032));
            ProgressData = new Progress((uint)ValueTable.GetValue(11036), (uint)ValueTable.GetValue(11040), (Progress.ProgressMode)ValueTable.GetValue(11044));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11012);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11016);
        }
    }

    /// <summary>
    /// Block 09 covers 11048 to 11080; group is read at 11060.
    /// </summary>
    public sealed class ObjectiveSlot09 : Objective
    {
        public ObjectiveSlot09()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11056);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11060);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11064), (uint)ValueTable.GetValue(11068));
            ProgressData = new Progress((uint)ValueTable.GetValue(11072), (uint)ValueTable.GetValue(11076), (Progress.ProgressMode)ValueTable.GetValue(11080));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11048);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11052);
        }
    }

    /// <summary>
    /// Block 10 covers 11084 to 11116; the blocks are packed edge to edge, so the next block begins
    /// at 11120.
    /// </summary>
    public sealed class ObjectiveSlot10 : Objective
    {
        public ObjectiveSlot10()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11092);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11096);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11100), (uint)ValueTable.GetValue(11104));
            ProgressData = new Progress((uint)ValueTable.GetValue(11108), (uint)ValueTable.GetValue(11112), (Progress.ProgressMode)ValueTable.GetValue(11116));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11084);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11088);
        }
    }

    /// <summary>
    /// Block 11 covers 11120 to 11152; the reward kind is cast from 11136 to CoroutineTarget.
    /// </summary>
    public sealed class ObjectiveSlot11 : Objective
    {
        public ObjectiveSlot11()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11128);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11132);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11136), (uint)ValueTable.GetValue(11140));
            ProgressData = new Progress((uint)ValueTable.GetValue(11144), (uint)ValueTable.GetValue(11148), (Progress.ProgressMode)ValueTable.GetValue(11152));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11120);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11124);
        }
    }

    /// <summary>
    /// Block 12 covers 11156 to 11188; the mode cast to Progress.ProgressMode comes from 11188.
    /// </summary>
    public sealed class ObjectiveSlot12 : Objective
    {
        public ObjectiveSlot12()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11164);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11168);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11172), (uint)ValueTable.GetValue(11176));
            ProgressData = new Progress((uint)ValueTable.GetValue(11180), (uint)ValueTable.GetValue(11184), (Progress.ProgressMode)ValueTable.GetValue(11188));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11156);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11160);
        }
    }

    /// <summary>
    /// Block 13 covers 11192 to 11224, the last key the objective slots read.
    /// </summary>
    public sealed class ObjectiveSlot13 : Objective
    {
        public ObjectiveSlot13()
        {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11200);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11204);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11208), (uint)ValueTable.GetValue(11212));
            ProgressData = new Progress((uint)ValueTable.GetValue(11216), (uint)ValueTable.GetValue(11220), (Progress.ProgressMode)ValueTable.GetValue(11224));
        }

        public override void Start()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11192);
        }

        public override void Stop()
        {
            ProgressData.Increment = (uint)ValueTable.GetValue(11196);
        }
    }
}
