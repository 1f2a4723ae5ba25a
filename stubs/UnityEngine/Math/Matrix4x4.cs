// Stand-in for UnityEngine.Matrix4x4: 4x4 matrix for column vectors, element [row, col].
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// Transform builds its matrices here: TRS writes the rotated, scaled axes and the position as
/// columns, so TRS(p, identity, (2,2,2)) has 2 on the diagonal and p in column 3; products and
/// inverse then convert between world and local, with MultiplyPoint dividing by the bottom-row w.
/// </summary>
public struct Matrix4x4
{
    [InlineArray(16)]
    internal struct Elements { float m_E0; }

    Elements m_M; // column-major: index = row + col * 4

    internal float this[int row, int col]
    {
        get => m_M[row + col * 4];
        set => m_M[row + col * 4] = value;
    }

    public static Matrix4x4 identity
    {
        get { var m = new Matrix4x4(); for (int i = 0; i < 4; i++) m[i, i] = 1f; return m; }
    }

    /// <summary>Translation * rotation * scale.</summary>
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
    {
        var m = new Matrix4x4();
        Vector3[] cols = { q * new Vector3(s.x, 0f, 0f), q * new Vector3(0f, s.y, 0f), q * new Vector3(0f, 0f, s.z), pos };
        for (int c = 0; c < 4; c++) { m[0, c] = cols[c].x; m[1, c] = cols[c].y; m[2, c] = cols[c].z; }
        m[3, 3] = 1f;
        return m;
    }

    public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
    {
        var m = new Matrix4x4();
        for (int r = 0; r < 4; r++)
            for (int c = 0; c < 4; c++)
                m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
        return m;
    }

    internal Vector3 MultiplyVector(Vector3 v) => new Vector3(
        this[0, 0] * v.x + this[0, 1] * v.y + this[0, 2] * v.z,
        this[1, 0] * v.x + this[1, 1] * v.y + this[1, 2] * v.z,
        this[2, 0] * v.x + this[2, 1] * v.y + this[2, 2] * v.z);

    internal Vector3 MultiplyPoint3x4(Vector3 p) => MultiplyVector(p) + new Vector3(this[0, 3], this[1, 3], this[2, 3]);

    internal Vector3 MultiplyPoint(Vector3 p)
    {
        float w = this[3, 0] * p.x + this[3, 1] * p.y + this[3, 2] * p.z + this[3, 3];
        return MultiplyPoint3x4(p) / w;
    }

    /// <summary>General inverse by Gauss-Jordan elimination; the zero matrix when singular.</summary>
    internal Matrix4x4 inverse
    {
        get
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++) { for (int c = 0; c < 4; c++) a[r, c] = this[r, c]; a[r, r + 4] = 1.0; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4();
                for (int k = 0; k < 8; k++) (a[c, k], a[p, k]) = (a[p, k], a[c, k]);
                double d = a[c, c];
                for (int k = 0; k < 8; k++) a[c, k] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c || a[r, c] == 0.0) continue;
                    double f = a[r, c];
                    for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
                }
            }
            var m = new Matrix4x4();
            for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[r, c] = (float)a[r, c + 4];
            return m;
        }
    }
}
