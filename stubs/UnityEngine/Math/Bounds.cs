// Stand-in for UnityEngine.Bounds: axis-aligned box given by centre and size.
namespace UnityEngine;

public struct Bounds
{
    internal Vector3 center, extents;

    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

    internal Vector3 size => extents * 2f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
}
