/*
 * Publishes five layer numbers as mutable static ints, each read from ValueTable the first time
 * LayerIds is initialized.
 */
namespace Gameplay
{
    public static class LayerIds
    {
        public static int PlayerLayer = ValueTable.GetInt(56219);
        public static int EnemyLayer = ValueTable.GetInt(56223);
        public static int BulletLayer = ValueTable.GetInt(56227);
        public static int PickupLayer = ValueTable.GetInt(56231);
        public static int WallLayer = ValueTable.GetInt(56235);
    }
}
