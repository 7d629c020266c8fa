// A plain stand-in for the Unity engine.
namespace UnityEngine
{
}
