/*
 * Searches the scenes for components of type T whose names match nameMatch and passes them to
 * Assign for components of type U on this object. The search runs at the point chosen by findTime,
 * or only when called if that is ByScript; NextFrame waits one frame after Start. Subclasses
 * supply Assign, because the base one only logs an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class GenericAssigner<T, U> : MonoBehaviour, IGenericAssigner
    where T : Component
    where U : Component
{
    public U assignee;
    public bool exactNameMatch;
    public bool findInactive;
    public bool sameScene;
    [NameFromSelectedAttribute, FormerlySerializedAs("partialNameMatch")] public List<string> nameMatch = new List<string>();
    public FindTime findTime = FindTime.ByScript;

    void Reset()
    {
        assignee = GetComponent<U>();
    }
    void Awake()
    {
        if (findTime == FindTime.Awake)
            Find();
    }
    void OnEnable()
    {
        if (findTime == FindTime.Enable)
            Find();
    }
    protected virtual void Start()
    {
        if (findTime == FindTime.Start)
            Find();
        else if (findTime == FindTime.NextFrame)
            StartCoroutine(FindNextFrame());
    }
    System.Collections.IEnumerator FindNextFrame()
    {
        yield return null;
        Find();
    }

    [ContextMenu("Find right now!")]
    public bool Find()
    {
        return Find(true);
    }
    /// <summary>
    /// A call with no argument binds to the parameterless Find, which passes true. So the lifecycle
    /// hooks also search in edit mode, and only an explicit Find(false) skips that.
    /// </summary>
    public bool Find(bool evenInEditMode = false)
    {
        Action<List<T>> onFind = delegate(List<T> components)
        {
            U[] ownComponents = GetComponents<U>();
            // With more than one U on this object, each of them gets the same matches and assignee
            // is left as it is.
            if (ownComponents.Length > 1)
            {
                for (int i = 0; i < ownComponents.Length; i++)
                    Assign(ownComponents[i], components);
                return;
            }
			
            if (assignee == null)
                assignee = GetComponent<U>();
            
            // Call the Assign method for cleanliness
            Assign(assignee, components);
        };
        // When sameScene is set, only this object's scene is searched; otherwise every loaded
        // scene is searched.
        return GenericFinder.Find(nameMatch, exactNameMatch, evenInEditMode, findInactive, onFind, sameScene ? (Scene?)gameObject.scene : null);
    }

    protected virtual void Assign(U assignee, List<T> assigned)
    {
        Debug.LogError("An override is required for Assign");
    }
    public Component GetComponent()
    {
        return this;
    }
}
