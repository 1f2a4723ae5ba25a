/*
 * Finds components implementing an interface T. It fetches every component under a component,
 * inactive ones included, and keeps those that are T. The scene-wide search repeats this for each
 * root transform.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InterfaceUtilities
{
    public static List<T> GetInterfacesInChildren<T>(this Component c) where T : class
    {
        List<T> interfaceChildren = new List<T>();
        List<Component> children = new List<Component>(c.GetComponentsInChildren<Component>(true));
        // Only the calling component itself is dropped, so other components on the same GameObject
        // that implement T are kept.
        children.RemoveAll(obj => !(obj is T) || obj == c);

        children.ForEach(obj => interfaceChildren.Add(obj as T));

        return interfaceChildren;
    }

    public static T GetInterfaceInChildren<T>(this Component c) where T: class
    {
        List<T> interfaceChildren = new List<T>();
        List<Component> children = new List<Component>(c.GetComponentsInChildren<Component>(true));
        children.RemoveAll(obj => !(obj is T) || obj == c);

        children.ForEach(obj => interfaceChildren.Add(obj as T));

        // Returns the first match in GetComponentsInChildren order, or null when none exists.
        if(interfaceChildren.Count > 0)
           return interfaceChildren[0];

        return null;
    }

    public static List<T> FindInterfacesInScene<T>() where T : class
    {
        List<T> interfaceChildren = new List<T>();
        // FindObjectsOfType skips inactive objects, so roots that are inactive are not searched.
        // Each root found is searched with its whole subtree, inactive children included.
        List<Transform> rootTransforms = new List<Transform>(Object.FindObjectsOfType(typeof(Transform)) as Transform[]);
        rootTransforms.FindAll(obj => obj.parent == null).ForEach(obj => interfaceChildren.AddRange(GetInterfacesInChildren<T>(obj)));

        return interfaceChildren;
    }
    
}
