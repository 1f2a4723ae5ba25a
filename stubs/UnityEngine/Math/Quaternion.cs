// Stand-in for UnityEngine.Quaternion: unit quaternion rotations; Euler angles in degrees applied Z, then X, then Y.
using System;

namespace UnityEngine;

/// <summary>
/// Euler builds Y, X and Z axis rotations and multiplies them in that order, so a vector turns
/// about Z first; eulerAngles reads the angles back from the rotation matrix, and near ±90° about X
/// it sets Z to 0 and folds the turn into Y.
/// </summary>
public struct Quaternion
{
    internal float x, y, z, w;

    internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    internal static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis.normalized;
        float h = angle * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
        return axis.sqrMagnitude == 0f ? identity : new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
    }

    public static Quaternion Euler(Vector3 euler) =>
        AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);

    internal static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

    internal static Quaternion Normalize(Quaternion q)
    {
        float m = MathF.Sqrt(Dot(q, q));
        return m < 1e-6f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    internal static Quaternion Inverse(Quaternion q)
    {
        float n = Dot(q, q);
        return n == 0f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    /// <summary>Component lerp along the shorter arc, t clamped, result normalized.</summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
    }

    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

    /// <summary>Rotation whose +Z is forward and whose +Y is as close to up as possible.</summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
        // A near-zero forward silently gives identity; the engine also returns identity but logs
        // that the viewing vector is zero.
        if (forward.sqrMagnitude < 1e-12f) return identity;
        Vector3 f = forward.normalized, r = Vector3.Cross(up, f);
        if (r.sqrMagnitude < 1e-12f) r = Vector3.right - f * f.x; // up along forward: keep +X as right where possible
        if (r.sqrMagnitude < 1e-12f) r = Vector3.Cross(Vector3.up, f);
        r = r.normalized;
        return FromBasis(r, Vector3.Cross(f, r), f);
    }

    /// <summary>Quaternion of the rotation matrix whose columns are r, u, f.</summary>
    internal static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
    {
        float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
        float tr = m00 + m11 + m22, s;
        if (tr > 0f) { s = MathF.Sqrt(tr + 1f) * 2f; return Normalize(new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4f)); }
        if (m00 > m11 && m00 > m22) { s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f; return Normalize(new Quaternion(s / 4f, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s)); }
        if (m11 > m22) { s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f; return Normalize(new Quaternion((m01 + m10) / s, s / 4f, (m12 + m21) / s, (m02 - m20) / s)); }
        s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
        return Normalize(new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4f, (m10 - m01) / s));
    }

    /// <summary>Euler angles in degrees, each in [0, 360), such that Euler(eulerAngles) is this rotation.</summary>
    internal Vector3 eulerAngles
    {
        get
        {
            Quaternion q = Normalize(this);
            float m00 = 1f - 2f * (q.y * q.y + q.z * q.z), m01 = 2f * (q.x * q.y - q.w * q.z), m02 = 2f * (q.x * q.z + q.w * q.y);
            float m10 = 2f * (q.x * q.y + q.w * q.z), m11 = 1f - 2f * (q.x * q.x + q.z * q.z), m12 = 2f * (q.y * q.z - q.w * q.x);
            float m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
            float sx = Mathf.Clamp(-m12, -1f, 1f), ax = MathF.Asin(sx), ay, az;
            if (MathF.Abs(sx) < 0.99999f) { ay = MathF.Atan2(m02, m22); az = MathF.Atan2(m10, m11); }
            else { az = 0f; ay = sx > 0f ? MathF.Atan2(m01, m00) : MathF.Atan2(-m01, m00); }
            return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
        }
    }

    static float Wrap(float deg)
    {
        deg %= 360f;
        if (deg < 0f) deg += 360f;
        return deg >= 360f || deg == 0f ? 0f : deg; // also turns -0 into 0
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    /// <summary>Rotates the vector by the quaternion.</summary>
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
}
