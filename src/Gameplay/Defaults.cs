/*
 * Holds shared gameplay defaults: enums for spawn modes, jumper states and phases, tuning values
 * read from the table, and chance, count and jump-point arrays. After all field initializers have
 * run, the static constructor fills the arrays from index and value keys at fixed strides.
 */
using UnityEngine;

namespace Gameplay {
    public static partial class Defaults {
        /// <summary>
        /// Left and Right share values with Single and Wave, so each pair compares equal and the
        /// two names in a pair cannot both be case labels in one switch.
        /// </summary>
        public enum SpawnMode {
            Undefined = int.MinValue,
            Single = 1,
            Wave = 2,
            Left = 1,
            Right = 2,
        }

        // A jumper's states; Move picks a new target before the next jump.
        public enum JumperStateId {
            JumpTarget = 0,
            /// <summary>
            /// Move and JumpTarget are both 0, so the two names are interchangeable at runtime.
            /// </summary>
            Move = 0,
            Jump = 1,
            TurnAround = 2,
            Shoot = 3,
            WaitAnimation = 4,
            Idle = 5,
        }

        public enum Phase {
            None = 0,
            Intro = 1,
            Setup = 2,
            Play = 3,
            Pause = 4,
            Result = 5,
            Exit = 6,
        }

        public static int BonusPercent = ValueTable.GetInt(56537);
        public static int AmmoGrowthPercent = ValueTable.GetInt(56541);
        public static int AttackerThreeCl = ValueTable.GetInt(56545);
        public static int AttackerFragAndBoom = ValueTable.GetInt(56549);
        public static int AttackerLittleCreeps = ValueTable.GetInt(56553);
        public static float[] ChanceTable;

        public static int[] CountTable;

        public static int AttackerPatrouilleScout = ValueTable.GetInt(56613);
        public static int AttackerLotsDisc = ValueTable.GetInt(56617);
        public static float ARRIVE_MIN_DISTANCE = ValueTable.GetFloat(56621);
        public static float MIN_ROT_VEL = ValueTable.GetFloat(56625);
        public static float MAX_ROT_VEL = ValueTable.GetFloat(56629);
        public static float RotationSpeed = ValueTable.GetFloat(56633);
        public static Vector3[] RightJumpPoints;

        public static Vector3[] LeftJumpPoints;

        public static float ZombieHeadLength = ValueTable.GetFloat(56773);
        public static float MIN_OFFSET_DISTANCE = ValueTable.GetFloat(56777);
        public static float AmplitudeCoefficient = ValueTable.GetFloat(56781);

        static Defaults() {
            float[] chances = new float[ValueTable.GetInt(56557)];
            // Writes three pairs: indices come from keys 56561, 56569 and 56577, and each value
            // comes from the key four above its index key; slots that no index key names stay 0.
            for (int i = 0; i < 3; i++) {
                chances[ValueTable.GetInt(56561 + i * 8)] = ValueTable.GetFloat(56565 + i * 8);
            }
            ChanceTable = chances;

            int[] counts = new int[ValueTable.GetInt(56585)];
            for (int i = 0; i < 3; i++) {
                counts[ValueTable.GetInt(56589 + i * 8)] = ValueTable.GetInt(56593 + i * 8);
            }
            CountTable = counts;

            // Each call reads a length key and then four 16-key blocks that start four keys later;
            // the right and left key ranges run back to back.
            RightJumpPoints = ReadVectors(ValueTable.GetInt(56637), 56641);
            LeftJumpPoints = ReadVectors(ValueTable.GetInt(56705), 56709);
        }

        private static Vector3[] ReadVectors(int length, int firstKey) {
            Vector3[] vectors = new Vector3[length];
            // Always writes exactly four vectors, whatever length is, so length must exceed each
            // index read or the write throws and class initialization fails; with firstKey 56641
            // the index keys are 56641, 56657, 56673 and 56689.
            for (int i = 0; i < 4; i++) {
                int key = firstKey + i * 16;
                vectors[ValueTable.GetInt(key)] = new Vector3(ValueTable.GetFloat(key + 4), ValueTable.GetFloat(key + 8), ValueTable.GetFloat(key + 12));
            }
            return vectors;
        }
    }
}
