/*
 * Delegate types that turn an object into a string and back again.
 */
using NorvaDex.Utility;

namespace NorvaDex.Json
{
    public delegate string Serialize(object data);
    public delegate object Deserialize(string data);
}
