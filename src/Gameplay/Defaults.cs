using UnityEngine;

namespace Gameplay {
    /// <summary>
    /// Holds start values, jitter sizes and offset tables read from ValueTable when the class is
    /// first used; field initializers run in textual order before the static constructor body.
    /// </summary>
    public static class Defaults {
        public enum SpawnMode {
            /// <summary>
            /// Undefined sits at int.MinValue so it cannot collide with a real mode value.
            /// </summary>
            Undefined = int.MinValue,
            Single = 1,
            Wave = 2,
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

        public static int StartScore = ValueTable.GetInt(56537);
        public static int StartLevel = ValueTable.GetInt(56541);
        public static int StartCoins = ValueTable.GetInt(56545);
        public static int StartGems = ValueTable.GetInt(56549);
        public static int StartStreak = ValueTable.GetInt(56553);
        /// <summary>
        /// Assigned only in the static constructor; null is never observed by other code because
        /// the constructor finishes before first access.
        /// </summary>
        public static float[] ChanceTable;

        public static int[] CountTable;

        public static int StartWave = ValueTable.GetInt(56613);
        public static int StartBonus = ValueTable.GetInt(56617);
        public static float NoJitter = ValueTable.GetFloat(56621);
        public static float SmallJitter = ValueTable.GetFloat(56625);
        public static float MediumJitter = ValueTable.GetFloat(56629);
        public static float LargeJitter = ValueTable.GetFloat(56633);
        public static Vector3[] SpawnOffsets;

        public static Vector3[] CornerOffsets;

        public static float HalfExtent = ValueTable.GetFloat(56773);
        public static float Padding = ValueTable.GetFloat(56777);
        public static float BlendFactor = ValueTable.GetFloat(56781);

        static Defaults() {
            // The array length and each slot index come from the table; an index at or beyond the
            // length throws and fails type initialization.
            float[] chances = new float[ValueTable.GetInt(56557)];
            // Exactly three entries are filled, keyed eight apart: index at 56561 + i * 8, value
            // four after it. Unfilled slots stay 0.
            for (int i = 0; i < 3; i++) {
                chances[ValueTable.GetInt(56561 + i * 8)] = ValueTable.GetFloat(56565 + i * 8);
            }
            ChanceTable = chances;

            int[] counts = new int[ValueTable.GetInt(56585)];
            for (int i = 0; i < 3; i++) {
                counts[ValueTable.GetInt(56589 + i * 8)] = ValueTable.GetInt(56593 + i * 8);
            }
            CountTable = counts;

            // Both vector sets use the same sixteen-key record layout, so ReadVectors serves both.
            SpawnOffsets = ReadVectors(ValueTable.GetInt(56637), 56641);
            CornerOffsets = ReadVectors(ValueTable.GetInt(56705), 56709);
        }

        /// <summary>
        /// Always reads four records of index, x, y, z at four-key steps; e.g. the record for i = 1
        /// starts at firstKey + 16, with x at +20. length must exceed every stored index.
        /// </summary>
        private static Vector3[] ReadVectors(int length, int firstKey) {
            Vector3[] vectors = new Vector3[length];
            for (int i = 0; i < 4; i++) {
                int key = firstKey + i * 16;
                vectors[ValueTable.GetInt(key)] = new Vector3(ValueTable.GetFloat(key + 4), ValueTable.GetFloat(key + 8), ValueTable.GetFloat(key + 12));
            }
            return vectors;
        }
    }
}
