/*
 * Parses the embedded table lazily on the first lookup and caches every value as a string; each
 * getter then parses that string with the invariant culture. Get and GetValue are plain aliases of
 * GetInt, and Fill is an alias of FillArray.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Gameplay {
    /// <summary>
    /// The numbers the game runs on, read from ValueTable.txt ("key value" a line) embedded beside
    /// this class. Arrays are filled from consecutive keys k, k+4, k+8, ... row by row.
    /// A key the file lacks throws, naming the key.
    /// </summary>
    public static class ValueTable {
        private static Dictionary<int, string> values;

        private static string Raw(int key) {
            if (values == null) {
                Dictionary<int, string> table = new Dictionary<int, string>();
                using (Stream stream = typeof(ValueTable).Assembly.GetManifestResourceStream("ValueTable.txt"))
                using (StreamReader reader = new StreamReader(stream)) {
                    string line;
                    while ((line = reader.ReadLine()) != null) {
                        // Fields are split on runs of spaces or tabs. A line with fewer than two
                        // fields, or whose first field starts with '#', is skipped; fields after
                        // the second are ignored; a repeated key keeps its last value; and a key
                        // that is not an integer makes int.Parse throw.
                        string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length >= 2 && parts[0][0] != '#')
                            table[int.Parse(parts[0], CultureInfo.InvariantCulture)] = parts[1];
                    }
                }
                // The table is published only after the whole file has parsed, so a throw partway
                // through leaves values null and the next call reads the file again.
                values = table;
            }
            string value;
            if (!values.TryGetValue(key, out value))
                throw new KeyNotFoundException("ValueTable has no key " + key);
            return value;
        }

        public static int GetInt(int key) {
            return int.Parse(Raw(key), CultureInfo.InvariantCulture);
        }

        public static float GetFloat(int key) {
            return float.Parse(Raw(key), CultureInfo.InvariantCulture);
        }

        public static int Get(int key) {
            return GetInt(key);
        }

        public static int GetValue(int key) {
            return GetInt(key);
        }

        public static void Fill(Array array, int key) {
            FillArray(array, key);
        }

        /// <summary>
        /// The array is filled row-major: for a 2×3 array at key 100, [0,0] gets 100, [0,1] gets
        /// 104, [0,2] gets 108, [1,0] gets 112, and [1,2] gets 120.
        /// </summary>
        public static void FillArray(Array array, int key) {
            Type element = array.GetType().GetElementType();
            int index = 0;
            if (array.Rank == 2) {
                for (int row = 0; row < array.GetLength(0); row++)
                    for (int column = 0; column < array.GetLength(1); column++)
                        array.SetValue(Read(element, key + 4 * index++), row, column);
            } else {
                for (; index < array.Length; index++)
                    array.SetValue(Read(element, key + 4 * index), index);
            }
        }

        /// <summary>
        /// Float elements are parsed as float; every other element type receives a boxed int.
        /// </summary>
        private static object Read(Type element, int key) {
            return element == typeof(float) ? (object)GetFloat(key) : GetInt(key);
        }
    }
}
