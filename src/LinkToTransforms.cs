/*
 * Keeps a list of target transforms and sets their GameObjects active or inactive according to
 * stateOnStart. It does this on Start and again whenever transforms are assigned, and the Assign
 * override passes an assigned list on to AssignTransforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinkToTransforms : GenericAssigner<Transform, LinkToTransforms>
{
    public List<Transform> targetTransforms;
    public InitialState stateOnStart;

    protected override void Assign(LinkToTransforms assignee, List<Transform> assigned)
    {
        assignee.AssignTransforms(assigned);
    }

    protected override void Start()
    {
        base.Start();
        if (targetTransforms == null)
        {
            targetTransforms = new List<Transform>();
        }

        ApplyInitialState();
    }

    void ApplyInitialState()
    {
        // Any value other than Enable or Disable leaves the objects as they are.
        switch(stateOnStart)
        {
            case InitialState.Enable:
                EnableObjects();
                break;
            case InitialState.Disable:
                DisableObjects();
                break;
        }
    }

    public virtual void AssignTransforms(List<Transform> transforms)
    {
        if (targetTransforms == null)
        {
            targetTransforms = new List<Transform>();
        }

        // Transforms already in the list are skipped, so duplicates never build up. The state is
        // then reapplied to the whole list, earlier targets included.
        transforms.ForEach(t =>
        {
            if (!targetTransforms.Contains(t))
            {
                targetTransforms.Add(t);
            }
        });

        ApplyInitialState();
    }


    public void SetObjectsActive(bool active)
    {
        targetTransforms.ForEach(o => o.gameObject.SetActive(active));
    }

    public void EnableObjects()
    {
        SetObjectsActive(true);
    }
    
    public void DisableObjects()
    {
        SetObjectsActive(false);
    }
}
