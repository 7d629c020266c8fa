// A plain stand-in for the Unity engine: random numbers.
namespace UnityEngine;

public static class Random
{
    static readonly System.Random rng = new System.Random();
    // The int form excludes max, the float form includes it.
    public static int Range(int min, int max) => rng.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
}
