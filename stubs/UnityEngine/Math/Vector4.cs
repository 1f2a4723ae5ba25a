// Stand-in for UnityEngine.Vector4: 4D vector (material vectors).
namespace UnityEngine;

/// <summary>
/// Carries only zero and an unclamped four-component lerp.
/// </summary>
public struct Vector4
{
    public float x, y, z, w;

    internal Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Vector4 zero => new Vector4(0f, 0f, 0f, 0f);

    public static Vector4 LerpUnclamped(Vector4 a, Vector4 b, float t) =>
        new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
}
