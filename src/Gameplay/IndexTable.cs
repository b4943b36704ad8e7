/*
 * Builds a shared integer array once; both its length and its contents come from ValueTable.
 */
namespace Gameplay
{
    public static class IndexTable
    {
        public static int[] Values;

        static IndexTable()
        {
            int[] values = new int[ValueTable.GetInt(56086)];
            ValueTable.FillArray(values, 56090);
            Values = values;
        }
    }
}
