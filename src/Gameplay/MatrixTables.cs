/*
 * Builds two sets of lookup tables once, when the class is first used, from integers that
 * ValueTable reads at fixed positions. Each MatrixTable is a sparse array of float matrices, and
 * each CellTable is a sparse array of WaveKind rows. The static constructor passes hard-coded
 * positions to CreateMatrixTable and CreateCellTable, and these read a length first and then one
 * or more entries that each name their own slot.
 */
namespace Gameplay {
    public static class MatrixTables {
        /// <summary>
        /// Slots whose index no entry names stay null, so code that reads these tables must check
        /// for null before using a matrix.
        /// </summary>
        public static float[][,] MatrixTable01;
        public static float[][,] MatrixTable02;
        public static float[][,] MatrixTable03;
        public static float[][,] MatrixTable04;
        public static float[][,] MatrixTable05;
        public static float[][,] MatrixTable06;
        public static float[][,] MatrixTable07;
        public static float[][,] MatrixTable08;
        public static float[][,] MatrixTable09;
        public static float[][,] MatrixTable10;
        public static float[][,] MatrixTable11;
        public static float[][,] MatrixTable12;
        public static float[][,] MatrixTable13;
        public static float[][,] MatrixTable14;
        public static float[][,] MatrixTable15;
        public static float[][,] MatrixTable16;
        public static float[][,] MatrixTable17;
        public static float[][,] MatrixTable18;
        public static float[][,] MatrixTable19;
        public static float[][,] MatrixTable20;
        public static float[][,] MatrixTable21;
        public static float[][,] MatrixTable22;
        public static float[][,] MatrixTable23;
        public static float[][,] MatrixTable24;
        public static float[][,] MatrixTable25;
        public static float[][,] MatrixTable26;
        public static float[][,] MatrixTable27;
        public static float[][,] MatrixTable28;
        public static float[][,] MatrixTable29;
        public static float[][,] MatrixTable30;
        public static float[][,] MatrixTable31;
        public static float[][,] MatrixTable32;
        public static float[][,] MatrixTable33;
        public static float[][,] MatrixTable34;
        public static float[][,] MatrixTable35;
        public static float[][,] MatrixTable36;
        public static float[][,] MatrixTable37;
        public static float[][,] MatrixTable38;
        public static float[][,] MatrixTable39;
        public static float[][,] MatrixTable40;
        public static float[][,] MatrixTable41;
        public static float[][,] MatrixTable42;
        public static float[][,] MatrixTable43;
        public static float[][,] MatrixTable44;
        public static float[][,] MatrixTable45;
        public static float[][,] MatrixTable46;
        public static float[][,] MatrixTable47;
        public static float[][,] MatrixTable48;
        public static float[][,] MatrixTable49;
        public static float[][,] MatrixTable50;
        public static float[][,] MatrixTable51;
        public static float[][,] MatrixTable52;
        public static float[][,] MatrixTable53;
        public static float[][,] MatrixTable54;
        /// <summary>
        /// A row's cells that no record sets keep the default WaveKind value, which is the enum's
        /// zero value.
        /// </summary>
        public static WaveKind[][] CellTable01;
        public static WaveKind[][] CellTable02;
        /// <summary>
        /// Fills every field in order the first time the class is touched. Any exception thrown
        /// here, such as an index beyond a table's length, surfaces as a
        /// TypeInitializationException, and the class is then unusable for the rest of the process.
        /// </summary>
        static MatrixTables() {
            MatrixTable01 = CreateMatrixTable(14772, 14776);
            MatrixTable02 = CreateMatrixTable(15582, 15586);
            MatrixTable03 = CreateMatrixTable(16440, 16444);
            MatrixTable04 = CreateMatrixTable(17274, 17278);
            MatrixTable05 = CreateMatrixTable(18156, 18160);
            MatrixTable06 = CreateMatrixTable(19038, 19042);
            // Calls with more entry positions fill more slots; this one fills six slots, one for
            // each position after the first argument.
            MatrixTable07 = CreateMatrixTable(19920, 19924, 20178, 20432, 20686, 20940, 21194);
            MatrixTable08 = CreateMatrixTable(21448, 21452, 22114, 22776);
            MatrixTable09 = CreateMatrixTable(23438, 23442);
            MatrixTable10 = CreateMatrixTable(24104, 24108);
            MatrixTable11 = CreateMatrixTable(24890, 24894);
            MatrixTable12 = CreateMatrixTable(25148, 25152);
            MatrixTable13 = CreateMatrixTable(25694, 25698);
            MatrixTable14 = CreateMatrixTable(26264, 26268);
            MatrixTable15 = CreateMatrixTable(26834, 26838);
            MatrixTable16 = CreateMatrixTable(27308, 27312);
            MatrixTable17 = CreateMatrixTable(27950, 27954);
            MatrixTable18 = CreateMatrixTable(28592, 28596);
            MatrixTable19 = CreateMatrixTable(29378, 29382);
            MatrixTable20 = CreateMatrixTable(29636, 29640);
            MatrixTable21 = CreateMatrixTable(30134, 30138);
            MatrixTable22 = CreateMatrixTable(30632, 30636);
            MatrixTable23 = CreateMatrixTable(31298, 31302);
            MatrixTable24 = CreateMatrixTable(31460, 31464);
            MatrixTable25 = CreateMatrixTable(31886, 31890);
            MatrixTable26 = CreateMatrixTable(32312, 32316, 32738);
            MatrixTable27 = CreateMatrixTable(33160, 33164, 33490, 33816, 34142);
            MatrixTable28 = CreateMatrixTable(34468, 34472, 34990);
            MatrixTable29 = CreateMatrixTable(35508, 35512, 36030);
            MatrixTable30 = CreateMatrixTable(36548, 36552, 37070);
            MatrixTable31 = CreateMatrixTable(37588, 37592);
            MatrixTable32 = CreateMatrixTable(38014, 38018);
            MatrixTable33 = CreateMatrixTable(38608, 38612);
            MatrixTable34 = CreateMatrixTable(39202, 39206);
            MatrixTable35 = CreateMatrixTable(39988, 39992);
            MatrixTable36 = CreateMatrixTable(40438, 40442);
            MatrixTable37 = CreateMatrixTable(41080, 41084);
            MatrixTable38 = CreateMatrixTable(41722, 41726);
            MatrixTable39 = CreateMatrixTable(42580, 42584, 42934, 43332);
            MatrixTable40 = CreateMatrixTable(43778, 43782, 44252);
            MatrixTable41 = CreateMatrixTable(44722, 44726, 45196);
            MatrixTable42 = CreateMatrixTable(45666, 45670);
            MatrixTable43 = CreateMatrixTable(46308, 46312);
            MatrixTable44 = CreateMatrixTable(46758, 46762);
            MatrixTable45 = CreateMatrixTable(47208, 47212);
            MatrixTable46 = CreateMatrixTable(47658, 47662);
            MatrixTable47 = CreateMatrixTable(48300, 48304);
            MatrixTable48 = CreateMatrixTable(48798, 48802);
            MatrixTable49 = CreateMatrixTable(49368, 49372);
            MatrixTable50 = CreateMatrixTable(49938, 49942);
            MatrixTable51 = CreateMatrixTable(50724, 50728, 51006, 51284, 51562);
            MatrixTable52 = CreateMatrixTable(51840, 51844);
            MatrixTable53 = CreateMatrixTable(52314, 52318);
            MatrixTable54 = CreateMatrixTable(52788, 52792);
            // Each number after the first is the cell count for one row, read in order, so this
            // call reads thirty row records.
            CellTable01 = CreateCellTable(53670, 1, 1, 2, 2, 4, 3, 3, 4, 6, 6, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6);
            CellTable02 = CreateCellTable(54938, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6);
        }

        /// <summary>
        /// The table length is read at lengthOffset, and each entry position points to a record
        /// made of a slot index, a row count, a column count and then the matrix data. Entries are
        /// not found by walking the data, so each position must be passed in exactly.
        /// </summary>
        private static float[][,] CreateMatrixTable(int lengthOffset, params int[] entryOffsets) {
            // The array has the length read from ValueTable, which may be larger than the number
            // of entries passed.
            float[][,] table = new float[ValueTable.GetInt(lengthOffset)][,];
            foreach (int entryOffset in entryOffsets) {
                int index = ValueTable.GetInt(entryOffset);
                // Row count is at +4 and column count at +8, so entryOffset 14776 reads its
                // dimensions at 14780 and 14784.
                float[,] matrix = new float[ValueTable.GetInt(entryOffset + 4), ValueTable.GetInt(entryOffset + 8)];
                // How many values Fill reads from +12 depends on ValueTable, not on this method.
                ValueTable.Fill(matrix, entryOffset + 12);
                // If two entries give the same index, the later one replaces the earlier one.
                table[index] = matrix;
            }
            return table;
        }

        /// <summary>
        /// Unlike CreateMatrixTable, this reads its records one after another from a single moving
        /// position. The cellCounts arguments therefore set both how many rows are read and where
        /// each later row starts.
        /// </summary>
        private static WaveKind[][] CreateCellTable(int lengthOffset, params int[] cellCounts) {
            WaveKind[][] table = new WaveKind[ValueTable.GetInt(lengthOffset)][];
            // Record data begins right after the table length integer.
            int position = lengthOffset + 4;
            foreach (int cellCount in cellCounts) {
                int index = ValueTable.GetInt(position);
                WaveKind[] row = new WaveKind[ValueTable.GetInt(position + 4)];
                // Skips the two header integers, the slot index and the row length, to reach the
                // first cell pair.
                position += 8;
                for (int i = 0; i < cellCount; i++) {
                    // Each cell is a pair of a column index and a WaveKind value, 8 positions per
                    // pair. For example, a row with cellCount 4 uses 8 + 4 × 8 = 40 positions, so
                    // the next row starts 40 after this one. A column index at or past the row
                    // length throws.
                    row[ValueTable.GetInt(position)] = (WaveKind)ValueTable.GetInt(position + 4);
                    position += 8;
                }
                // A repeated index replaces the row stored earlier in that slot.
                table[index] = row;
            }
            return table;
        }
    }
}
