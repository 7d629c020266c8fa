
namespace NorvaDex.Structs
{
    /// <summary>
    /// Item kinds compared with Item.Type.
    /// </summary>
    public struct SceneObjectType
    {
        public const int OBSTACLE = Global.ITEM_OBSTACLEV;
        public const int ASSIST = Global.ITEM_OBSTACLEH;
    }
}
