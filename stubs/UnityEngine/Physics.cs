// Stands in for the Unity engine: Physics.
namespace UnityEngine
{
    public static class Physics
    {
        internal static void Simulate(float dt) { }
        internal static void Reset() { }
    }
}
