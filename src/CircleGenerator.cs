/*
 * Places every target evenly on an arc of angleRange degrees around this transform in the XZ
 * plane, centered on +Z, and turns each target to face outward. It runs from the component's
 * context menu.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CircleGenerator : MonoBehaviour {

    public List<Transform> targets;
    public float radius = 5f;
    public float angleRange = 180f;

    [ContextMenu("GenerateSolution")]
    public void GenerateSolution()
    {

        int count = targets.Count;
        // Simplifies to angleRange / (count + 1), and halfRange is angleRange / 2. With 3 targets
        // and 180 degrees, the angles are -45, 0 and 45, leaving equal gaps at both ends.
        float delta = 360.0f/((count+1) * (360/angleRange));
        float halfRange = delta * (count+1) * 0.5f;

        for (int i = 0; i < count; ++i)
        {
            float finalangle = (i+1)*delta;

                
            targets[i].position = PositionOnCircle(transform.position, radius, finalangle-halfRange);

            // The point at angle minus 180, negated, equals (sin a, 0, cos a), so each target
            // looks away from the center.
            targets[i].rotation = Quaternion.LookRotation(-PositionOnCircle(Vector3.zero, 1f, finalangle-halfRange-180));
        }
    }

    /// <summary>
    /// The angle is in degrees, measured from +Z toward +X.
    /// </summary>
    private Vector3 PositionOnCircle(Vector3 center, float radius, float angle)
    {
        
        Vector3 pos;
        pos.x = 1 * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.y = 0;
        pos.z = 1 * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos *= radius;
        pos += center;
        return pos;
    }

}
