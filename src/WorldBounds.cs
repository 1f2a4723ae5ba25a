using UnityEngine;

/// <summary>
/// The box the blueprint camera may pan within: m_Size centred on this object's position.
/// </summary>
public class WorldBounds : MonoBehaviour
{
    /// <summary>
    /// Full extent on each axis. The box has to be tall enough to hold the camera's height too.
    /// </summary>
    [SerializeField]
    private Vector3 m_Size;

    /// <summary>
    /// True when the point is inside the box or on its faces.
    /// </summary>
    public bool isWithinBounds(Vector3 _point)
    {
        Bounds _box = new Bounds(transform.position, m_Size);
        Vector3 _min = _box.min;
        Vector3 _max = _box.max;

        return _point.x >= _min.x && _point.x <= _max.x
            && _point.y >= _min.y && _point.y <= _max.y
            && _point.z >= _min.z && _point.z <= _max.z;
    }
}
