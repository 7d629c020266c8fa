
namespace NorvaDex.Structs
{
    /// <summary>
    /// Object kinds passed as the int type of a Car.
    /// </summary>
    public struct OBJ_TYPE
    {
        public const int POLICE_CAR = Global.POLICE_CAR_TYPE;
    }
}
