/*
 * Finds components of one type in all loaded scenes or in one scene, inactive ones included, and
 * keeps those whose names match a list of patterns. A pattern is a name or a path such as
 * Room/Door. It is compared with the object's name prefixed by one ancestor name per slash. Each
 * component is taken at most once, and the callback runs only when something matched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GenericFinder
{
    /// <summary>
    /// Collects R from the whole hierarchy under each root, inactive children included. When no
    /// scene is given, only loaded scenes are walked.
    /// </summary>
    static List<R> FindIncInactive<R>(Scene? inScene = null)
        where R : Component
    {
        List<Transform> rootObjs = new List<Transform>();
        if (inScene == null)
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene s = SceneManager.GetSceneAt(i);
                if (s.isLoaded)
                {
                    GameObject[] rootGOs = s.GetRootGameObjects();
                    for (int g = 0; g < rootGOs.Length; g++)
                        rootObjs.Add(rootGOs[g].transform);
                }
            }
        }
        else
        {
            GameObject[] rootGOs = inScene.Value.GetRootGameObjects();
            for (int g = 0; g < rootGOs.Length; g++)
                rootObjs.Add(rootGOs[g].transform);
        }
        
        List<R> ret = new List<R>();
        rootObjs.ForEach(obj => ret.AddRange(obj.GetComponentsInChildren<R>(true)));
        return ret;
    }

    /// <summary>
    /// Single-name form: wraps the name in a list and searches every loaded scene.
    /// </summary>
    public static bool Find<T>(string name, bool exactNameMatch, bool evenInEditMode, bool incDisabled, Action<List<T>> onFind)
		where T : Component
    {
        List<string> partialNameMatch = new List<string>();
        partialNameMatch.Add(name);
        return Find(partialNameMatch, exactNameMatch, evenInEditMode, incDisabled, onFind);
    }

    public static bool Find<T>(List<string> partialNameMatch, bool exactNameMatch, bool evenInEditMode, bool incDisabled, Action<List<T>> onFind, Scene? scene = null)
        where T : Component
    {
        // Outside play mode the search runs only when evenInEditMode is set; otherwise it returns
        // false and the callback is never called.
        if (Application.isPlaying || evenInEditMode)
        {
			// If searching in both Playmode and Editor Mode, we need to have all GameObjects, including disabled caches
			List<T> foundComponents = FindIncInactive<T>(scene);

            List<string> allNames = new List<string>(partialNameMatch);

            List<T> assigned = new List<T>();
            for (int p = 0; p < allNames.Count; p++)
            {
                string nameToCheck;
                // Only the last path segment is compared at first: for "Room/Door", nameToCheck is
                // "Door".
                if (allNames[p].Contains("/"))
                    nameToCheck = allNames[p].Substring(allNames[p].LastIndexOf("/") + 1);
                else
                    nameToCheck = allNames[p];

                for (int i = 0; i < foundComponents.Count; i++)
                {
                    // Remove any GameObjects that are disabled from the list
                    if (!incDisabled)
                    {
                        if (!foundComponents[i].gameObject.activeInHierarchy)
                        {
                            // The removal lasts across patterns, so no later pattern sees the
                            // object.
                            foundComponents.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }

                    string hName = foundComponents[i].name;
                    // On a hit, one ancestor name is prefixed per slash in the pattern, so an
                    // object Door under Room builds "Room/Door". The prefixing stops early at the
                    // root.
                    if (hName == nameToCheck || hName.Contains(nameToCheck))
                    {
                        Transform parent = foundComponents[i].transform;
                        for (int q = 0; q < (allNames[p].Split('/').Length - 1); q++)
                        {
                            parent = parent.parent;
                            if (parent)
                                hName = parent.name + "/" + hName;
                            else
                                break;
                        }
                    }

                    // An exact match always counts. With exactNameMatch off, a name that contains
                    // the whole pattern also counts, so "Door" matches "Door2", and an empty
                    // pattern matches every component.
                    if (hName == allNames[p] || (!exactNameMatch && hName.Contains(allNames[p])))
                    {
                        assigned.Add(foundComponents[i]);
                        // The match is removed so that no later pattern can add it again; i--
                        // keeps the index on the next item.
                        foundComponents.RemoveAt(i);
                        i--;
                    }
                }
            }

            foundComponents = assigned;
            if (foundComponents.Count > 0 && onFind != null)
                onFind(foundComponents);

            return foundComponents.Count > 0;
        }
        else
            return false;
    }
}
