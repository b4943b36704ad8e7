/*
 * Thirteen sealed Objective subclasses each set their type, group, reward and progress from
 * ValueTable lookups when constructed, and afterwards only change ProgressData.Increment when
 * Start or Stop is called. Each class reads its own run of keys spaced four apart, and the runs of
 * consecutive classes follow one another without gaps from 11688 up to 12140. The constructor must
 * have run before Start or Stop, since both dereference the ProgressData it assigns. Ten classes
 * read a table value in Stop, while ObjectiveTwo, ObjectiveNine and ObjectiveTwelve copy
 * ProgressData.Current into Increment instead.
 */
namespace Gameplay {
	using UnityEngine;

    public sealed class ObjectiveOne : Objective {

        /// <summary>
        /// Reads keys 11696 to 11720 in steps of four. The first two set the type and group, the
        /// next two build the Reward (a CoroutineTarget and a uint), and the last three build the
        /// Progress. These keys follow the Start and Stop keys 11688 and 11692, so the whole class
        /// owns 11688 through 11720.
        /// </summary>
        public ObjectiveOne() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11696);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11700);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11704), (uint)ValueTable.GetValue(11708));
            // Progress takes two uints and then a ProgressMode, read from 11712, 11716 and 11720
            // in that order. Swapping the first two keys would swap the two arguments without any
            // compile error, because both are uint.
            ProgressData = new Progress((uint)ValueTable.GetValue(11712), (uint)ValueTable.GetValue(11716), (Progress.ProgressMode)ValueTable.GetValue(11720));
        }

        /// <summary>
        /// Start only overwrites Increment with the table value at 11688 and touches no other part
        /// of ProgressData.
        /// </summary>
        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11688);
        }

        /// <summary>
        /// Stop sets Increment from key 11692. Neither method checks whether the other ran first,
        /// so whichever was called last decides Increment.
        /// </summary>
        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11692);
        }
    }

    /// <summary>
    /// Laid out like ObjectiveOne, except that it has no Stop key. Its run starts at Start key
    /// 11724, and the constructor reads on from 11728 to 11752.
    /// </summary>
    public sealed class ObjectiveTwo : Objective {

        public ObjectiveTwo() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11728);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11732);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11736), (uint)ValueTable.GetValue(11740));
            ProgressData = new Progress((uint)ValueTable.GetValue(11744), (uint)ValueTable.GetValue(11748), (Progress.ProgressMode)ValueTable.GetValue(11752));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11724);
        }

        public override void Stop() {
            // Rather than reading a table value, Stop copies the current progress into Increment,
            // so the result depends on when it is called. For example, with Current at 5,
            // Increment becomes 5.
            ProgressData.Increment = ProgressData.Current;
        }
    }

    /// <summary>
    /// Uses Start key 11756, Stop key 11760 and constructor keys 11764 to 11788, in the same layout
    /// as ObjectiveOne.
    /// </summary>
    public sealed class ObjectiveThree : Objective {

        public ObjectiveThree() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11764);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11768);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11772), (uint)ValueTable.GetValue(11776));
            ProgressData = new Progress((uint)ValueTable.GetValue(11780), (uint)ValueTable.GetValue(11784), (Progress.ProgressMode)ValueTable.GetValue(11788));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11756);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11760);
        }
    }

    /// <summary>
    /// Key run 11792 to 11824: Start reads 11792, Stop reads 11796, and the seven constructor keys
    /// begin at 11800.
    /// </summary>
    public sealed class ObjectiveFour : Objective {

        public ObjectiveFour() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11800);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11804);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11808), (uint)ValueTable.GetValue(11812));
            ProgressData = new Progress((uint)ValueTable.GetValue(11816), (uint)ValueTable.GetValue(11820), (Progress.ProgressMode)ValueTable.GetValue(11824));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11792);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11796);
        }
    }

    /// <summary>
    /// Key run 11828 to 11860, with Start at 11828, Stop at 11832 and the constructor from 11836.
    /// </summary>
    public sealed class ObjectiveFive : Objective {

        public ObjectiveFive() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11836);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11840);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11844), (uint)ValueTable.GetValue(11848));
            ProgressData = new Progress((uint)ValueTable.GetValue(11852), (uint)ValueTable.GetValue(11856), (Progress.ProgressMode)ValueTable.GetValue(11860));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11828);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11832);
        }
    }

    /// <summary>
    /// Key run 11864 to 11896. Start reads 11864, Stop reads 11868, and the constructor begins at
    /// 11872.
    /// </summary>
    public sealed class ObjectiveSix : Objective {

        public ObjectiveSix() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11872);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11876);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11880), (uint)ValueTable.GetValue(11884));
            ProgressData = new Progress((uint)ValueTable.GetValue(11888), (uint)ValueTable.GetValue(11892), (Progress.ProgressMode)ValueTable.GetValue(11896));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11864);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11868);
        }
    }

    /// <summary>
    /// Key run 11900 to 11932. Start and Stop read 11900 and 11904, and the constructor keys begin
    /// at 11908.
    /// </summary>
    public sealed class ObjectiveSeven : Objective {

        public ObjectiveSeven() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11908);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11912);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11916), (uint)ValueTable.GetValue(11920));
            ProgressData = new Progress((uint)ValueTable.GetValue(11924), (uint)ValueTable.GetValue(11928), (Progress.ProgressMode)ValueTable.GetValue(11932));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11900);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11904);
        }
    }

    /// <summary>
    /// Key run 11936 to 11968, the last full run before ObjectiveNine's shorter one.
    /// </summary>
    public sealed class ObjectiveEight : Objective {

        public ObjectiveEight() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11944);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11948);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11952), (uint)ValueTable.GetValue(11956));
            ProgressData = new Progress((uint)ValueTable.GetValue(11960), (uint)ValueTable.GetValue(11964), (Progress.ProgressMode)ValueTable.GetValue(11968));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11936);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11940);
        }
    }

    /// <summary>
    /// Same shape as ObjectiveTwo: Start reads 11972 and the constructor reads 11976 to 12000, with
    /// no Stop key.
    /// </summary>
    public sealed class ObjectiveNine : Objective {

        public ObjectiveNine() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(11976);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(11980);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(11984), (uint)ValueTable.GetValue(11988));
            ProgressData = new Progress((uint)ValueTable.GetValue(11992), (uint)ValueTable.GetValue(11996), (Progress.ProgressMode)ValueTable.GetValue(12000));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(11972);
        }

        public override void Stop() {
            // As in ObjectiveTwo, Increment takes whatever Current holds at the moment Stop runs,
            // not a fixed table value.
            ProgressData.Increment = ProgressData.Current;
        }
    }

    /// <summary>
    /// Key run 12004 to 12036. Start reads 12004, Stop reads 12008, and the constructor begins at
    /// 12012.
    /// </summary>
    public sealed class ObjectiveTen : Objective {

        public ObjectiveTen() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(12012);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(12016);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12020), (uint)ValueTable.GetValue(12024));
            ProgressData = new Progress((uint)ValueTable.GetValue(12028), (uint)ValueTable.GetValue(12032), (Progress.ProgressMode)ValueTable.GetValue(12036));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12004);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12008);
        }
    }

    /// <summary>
    /// Key run 12040 to 12072, with Start at 12040, Stop at 12044 and the constructor from 12048.
    /// </summary>
    public sealed class ObjectiveEleven : Objective {

        public ObjectiveEleven() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(12048);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(12052);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12056), (uint)ValueTable.GetValue(12060));
            ProgressData = new Progress((uint)ValueTable.GetValue(12064), (uint)ValueTable.GetValue(12068), (Progress.ProgressMode)ValueTable.GetValue(12072));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12040);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12044);
        }
    }

    /// <summary>
    /// The third class whose Stop copies Current. Start reads 12076 and the constructor reads 12080
    /// to 12104.
    /// </summary>
    public sealed class ObjectiveTwelve : Objective {

        public ObjectiveTwelve() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(12080);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(12084);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12088), (uint)ValueTable.GetValue(12092));
            ProgressData = new Progress((uint)ValueTable.GetValue(12096), (uint)ValueTable.GetValue(12100), (Progress.ProgressMode)ValueTable.GetValue(12104));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12076);
        }

        public override void Stop() {
            // Same copy as in ObjectiveTwo and ObjectiveNine. A second Stop would read Current
            // again at that later moment.
            ProgressData.Increment = ProgressData.Current;
        }
    }

    /// <summary>
    /// Last class in the file. Its key run, 12108 to 12140, ends the sequence: Start at 12108, Stop
    /// at 12112 and the constructor from 12116.
    /// </summary>
    public sealed class ObjectiveThirteen : Objective {

        public ObjectiveThirteen() {
            TypeData = (Constants.ObjectiveType)ValueTable.GetValue(12116);
            GroupData = (ObjectiveFlag)ValueTable.GetValue(12120);
            RewardData = new Reward((CoroutineTarget)ValueTable.GetValue(12124), (uint)ValueTable.GetValue(12128));
            // Progress keys 12132, 12136 and 12140 close the run. As in every constructor here,
            // each instance builds its own new Reward and Progress objects.
            ProgressData = new Progress((uint)ValueTable.GetValue(12132), (uint)ValueTable.GetValue(12136), (Progress.ProgressMode)ValueTable.GetValue(12140));
        }

        public override void Start() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12108);
        }

        public override void Stop() {
            ProgressData.Increment = (uint)ValueTable.GetValue(12112);
        }
    }
}
