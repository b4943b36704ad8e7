/*
 * Sizes the score array from key 56845, then passes it with key 56849 to ValueTable.Fill.
 */
namespace Gameplay {
    public static class RankThresholds {
        public static int[] Scores;

        static RankThresholds() {
            int[] scores = new int[ValueTable.GetInt(56845)];
            ValueTable.Fill(scores, 56849);
            Scores = scores;
        }
    }
}
