// Stand-in for UnityEngine.Random: seeded random ranges with the engine's int/float range rules.
namespace UnityEngine;

public static class Random
{
    static System.Random s_Rng = new System.Random();

    public static void InitState(int seed) => s_Rng = new System.Random(seed);

    /// <summary>Both ends inclusive.</summary>
    public static float Range(float min, float max) => min + (max - min) * (s_Rng.Next(0x1000001) / (float)0x1000000);

    /// <summary>[min, max) when min &lt; max; min when equal; a value in (max, min] when min &gt; max.</summary>
    public static int Range(int min, int max)
    {
        if (min == max) return min;
        if (min < max) return s_Rng.Next(min, max);
        return (int)(max + 1 + s_Rng.NextInt64((long)min - max));
    }
}
