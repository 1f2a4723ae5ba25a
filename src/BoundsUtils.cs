/*
 * Extension helpers for world-space axis-aligned bounds of a transform hierarchy, for finding
 * children by name, and for snapping a direction to a signed axis. The single-transform bounds
 * method does the real work. The overloads that take several objects call it on each one and merge
 * the results by taking the component-wise min and max of their corners.
 */
using UnityEngine;

public static class BoundsUtils
{
    public static Bounds GetBoundsIncludingChildren(this Transform t, bool renderers = true)
    {
        // A null transform yields zero-size bounds at the world origin.
        if (t == null)
            return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 max = t.position;
        Vector3 min = t.position;

        MeshRenderer[] r = renderers ? t.GetComponentsInChildren<MeshRenderer>() : null;
        // When at least one MeshRenderer is found, min and max are reseeded from the first
        // renderer's bounds. The transform's own pivot is then left out unless a renderer covers
        // it.
        if (renderers && r != null && r.Length > 0)
        {
            min = r[0].bounds.min;
            max = r[0].bounds.max;

            for (int i = 1; i < r.Length; i++)
            {
                min = Vector3.Min(r[i].bounds.min, min);
                max = Vector3.Max(r[i].bounds.max, max);
            }
        }
        else
        {
            // This branch covers no renderers or renderers == false. It takes the pivots of the
            // transform and all descendants, inactive ones included, so a lone transform gives
            // zero size at its own position.
            Transform[] transforms = t.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; i++)
            {
                min = Vector3.Min(transforms[i].position, min);
                max = Vector3.Max(transforms[i].position, max);
            }
        }

        // Min (0,0,0) and max (2,4,0) give center (1,2,0) and size (2,4,0).
        return new Bounds(Vector3.Lerp(min, max, 0.5f), max - min);
    }

    public static Transform GetChildWithName(this Transform t, string name)
    {
        // The search includes the transform itself and inactive descendants, and returns the first
        // exact name match in GetComponentsInChildren order, or null.
        Transform[] transforms = t.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < transforms.Length; ++i)
        {
            if (transforms[i].name == name)
            {
                return transforms[i];
            }
        }
        return null;
    }

    public static Transform[] GetChildrenWithName(this Transform t, string name, bool exactMatch = true)
    {
        // There are two passes: the first counts matches so the result array is sized exactly, and
        // the second fills it in the same order. The match tests in both loops must stay
        // identical, or the array is over- or under-filled.
        Transform[] transforms = t.GetComponentsInChildren<Transform>(true);
        int count = 0;
        for (int i = 0; i < transforms.Length; ++i)
        {
            if (exactMatch && transforms[i].name == name)
            {
                count++;
            }
            else if (!exactMatch && transforms[i].name.Contains(name))
            {
                count++;
            }
        }

        Transform[] transformsFinal = new Transform[count];
        count = 0;
        for (int i = 0; i < transforms.Length; ++i)
        {
            if (exactMatch && transforms[i].name == name)
            {
                transformsFinal[count] = transforms[i];
                count++;
            }
            else if (!exactMatch && transforms[i].name.Contains(name))
            {
                transformsFinal[count] = transforms[i];
                count++;
            }

        }
        return transformsFinal;
    }
    public static Bounds GetBoundsIncludingChildren(params Transform[] transforms)
    {
        // Needs at least one element, because transforms[0] is read before the loop.
        Bounds combinedBounds = transforms[0].GetBoundsIncludingChildren();

        for (int i = 1; i < transforms.Length; ++i)
        {
            Bounds next = transforms[i].GetBoundsIncludingChildren();

            Vector3 max = Vector3.Max(combinedBounds.max, next.max);
            Vector3 min = Vector3.Min(combinedBounds.min, next.min);

            Vector3 center = Vector3.Lerp(min, max, 0.5f);
            Vector3 size = max - min;
            combinedBounds = new Bounds(center, size);
        }

        return combinedBounds;
    }

    public static Bounds GetBoundsIncludingChildren(params Component[] transforms)
    {
        // Unlike the Transform[] overload, a null or empty argument returns zero-size bounds at
        // the origin.
        if (transforms == null || transforms.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        Bounds combinedBounds = transforms[0].transform.GetBoundsIncludingChildren();

        for (int i = 1; i < transforms.Length; ++i)
        {
            Bounds next = transforms[i].transform.GetBoundsIncludingChildren();

            Vector3 max = Vector3.Max(combinedBounds.max, next.max);
            Vector3 min = Vector3.Min(combinedBounds.min, next.min);

            Vector3 center = Vector3.Lerp(min, max, 0.5f);
            Vector3 size = max - min;
            combinedBounds = new Bounds(center, size);
        }

        return combinedBounds;
    }

    public static Bounds GetBoundsIncludingChildrenTransforms(params Component[] transforms)
    {
        // Passing false ignores renderers, so only pivot positions of each hierarchy count.
        Bounds combinedBounds = transforms[0].transform.GetBoundsIncludingChildren(false);

        for (int i = 1; i < transforms.Length; ++i)
        {
            Bounds next = transforms[i].transform.GetBoundsIncludingChildren(false);

            Vector3 max = Vector3.Max(combinedBounds.max, next.max);
            Vector3 min = Vector3.Min(combinedBounds.min, next.min);

            Vector3 center = Vector3.Lerp(min, max, 0.5f);
            Vector3 size = max - min;
            combinedBounds = new Bounds(center, size);
        }

        return combinedBounds;
    }

    /// <summary>
    /// Check which axis is closest to the given direction
    /// </summary>
    public static Vector3 GetClosestAxis(Vector3 vector)
    {
        // Ties go to x first, then y, so (1,1,0) gives right. (0.2,-0.9,0.3) gives down. A zero
        // vector gives left, because the x branch is taken and x > 0 is false.
        float x = vector.x;
        float y = vector.y;
        float z = vector.z;
        float absx = Mathf.Abs(vector.x);
        float absy = Mathf.Abs(vector.y);
        float absz = Mathf.Abs(vector.z);

        Vector3 axis;
        if (absx >= absy && absx >= absz)
        {
            axis = x > 0 ? Vector3.right : Vector3.left;
        }
        else if (absy > absx && absy >= absz)
        {
            axis = y > 0 ? Vector3.up : Vector3.down;
        }
        else if (absz > absx && absz > absy)
        {
            axis = z > 0 ? Vector3.forward : -Vector3.forward;
        }
        else
        {
            axis = Vector3.forward;
        }
        return axis;
    }
}
