/*
 * Makes one transform follow another's position, rotation and scale, with per-axis masks, offsets
 * in world, target or own space, and lag that does not depend on frame rate. While enabled,
 * tracking runs from both Update and LateUpdate. In the editor it runs only when inEditMode is
 * set. When the component is disabled in play mode with trackWhenDisabled set, UpdateTracking is
 * instead subscribed to MonoMaster's events, and OnEnable removes those subscriptions so tracking
 * never runs from both sources at once.
 */
using System;
using UnityEngine;

/// <summary>
/// Tracks a Position, Rotation and Scale of another transform, optionally with multipliers/offsets and lag
/// </summary>
[ExecuteInEditMode]
public class TrackTransform : MonoBehaviour
{

    // Serialized public variables that can be manipulated be user
    public bool inEditMode = false;
    /// <summary>
    /// When set, tracking only reassigns the parent each frame and skips position, rotation and
    /// scale.
    /// </summary>
    public bool parentToTransform = false;
    [Space(20)]
    public Transform target;
    /// <summary>
    /// Defaults to no flags, so nothing is tracked until Position, Rotation or Scale is chosen.
    /// </summary>
    [EnumFlags]
    public TransformProps properties;
    [Space(20)]
    public Vector3 positionOffset = Vector3.zero;
    [EnumFlags]
    public VectorMask positionMask = (VectorMask)~0;     // apply everywhere by default
    public OffsetSpace positionOffsetSpace;
    /// <summary>
    /// The 0.99 cap keeps smoothing below 1, where Damp would take a step of zero and never move.
    /// </summary>
    [Range(0, 0.99f)]
    public float positionLag;
    [Space(20)]
    public OffsetSpace upDirection = OffsetSpace.Target;
    public bool forceMaintainUp;
    public Vector3 rotationOffset = Vector3.zero;
    public OffsetSpace rotationOffsetSpace;
    [Range(0, 0.99f)]
    public float rotationLag;
    [Space(20)]
    public Vector3 scaleMultiplier = Vector3.one;
    public OffsetSpace scaleMultiplierSpace;
    [Range(0, 0.99f)]
    public float scaleLag;
    /// <summary>
    /// In normal mode this object moves to follow target. When reversed, target moves to follow
    /// this object.
    /// </summary>
    [Space(20)]
    public bool reverseTargetRelationship;  // reverses which transform is the tracker and target
    /// <summary>
    /// Only matters in play mode, where OnDisable hands UpdateTracking to MonoMaster so tracking
    /// continues while this component is off.
    /// </summary>
    public bool trackWhenDisabled;


    // -------------------- MonoBehavior Events -------------------- //


    void Start()
    {
        if (!target)
            return;

        Transform tracker = reverseTargetRelationship ? transform : target;
        Transform tracked = reverseTargetRelationship ? target : transform;
        
        Debug.Log(tracked.name + " Transform is tracking " + tracker.name + " (ReverseMode:" + reverseTargetRelationship + ";ParentTransform:" + parentToTransform + ")");
    }


    /// <summary>
    /// Removing a delegate that was never added does nothing. In play mode, touching these
    /// properties also creates the MonoMaster object.
    /// </summary>
    void OnEnable()
    {
        // always init event subscriptions onEnable to avoid duplicate subscriptions
        MonoMaster.onUpdate -= UpdateTracking;
        MonoMaster.onLateUpdate -= UpdateTracking;
    }


    void OnDisable()
    {
        // only subscribe when disabled and trackWhenDisabled is true
        if (!trackWhenDisabled || !Application.isPlaying)
            return;
        // Subscribing to both events keeps two calls per frame, the same as Update plus
        // LateUpdate, which the halved dt in Damp relies on.
        MonoMaster.onUpdate += UpdateTracking;
        MonoMaster.onLateUpdate += UpdateTracking;
    }


    void OnApplicationQuit()
    {
        DestroyImmediate(this);
    }


    void OnDestroy()
    {
        MonoMaster.onUpdate -= UpdateTracking;
        MonoMaster.onLateUpdate -= UpdateTracking;
    }
    

    void Update()
    {
        // ExecuteInEditMode lets Update fire in the editor, so this check limits edit-mode
        // tracking to when inEditMode is ticked.
        if (!Application.isPlaying && !inEditMode)
            return;
        UpdateTracking();
    }
    

    void LateUpdate()
    {
        if (!Application.isPlaying && !inEditMode)
            return;
        UpdateTracking();
    }


    // -------------------- Core Logic -------------------- //


    void UpdateTracking()
    {
        // determine who is the tracked,
        Transform tracker = reverseTargetRelationship ? transform : target;
        Transform tracked = reverseTargetRelationship ? target : transform;

        // Returns without doing anything when target is unassigned or destroyed.
        if (!tracked || !tracker)
            return;
        


        // parentToTransform condition stops whole following script from being completed
        if (parentToTransform)
        {
            // Assigning parent keeps the world pose, and this branch replaces all per-property
            // tracking.
            tracked.parent = tracker;
        }
        else
        {
            // Track position
            if ((properties & TransformProps.Position) != 0)
            {
                Vector3 offset;
                // Target and This spaces use the target field and this component's transform
                // whichever one is moving. TransformVector applies rotation and scale, so an
                // offset of (0,0,1) under a target scaled by 2 becomes two units along its forward
                // axis.
                if (positionOffsetSpace == OffsetSpace.Target)
                {
                    offset = target.TransformVector(positionOffset);
                }
                else if (positionOffsetSpace == OffsetSpace.This)
                {
                    offset = transform.TransformVector(positionOffset);
                }
                else
                {
                    offset = positionOffset;
                }
                Vector3 trackedPos = tracker.position + offset;
                // A cleared mask bit copies the moving transform's own coordinate back, so that
                // axis is left untouched.
                trackedPos = new Vector3((positionMask & VectorMask.X) != 0 ? trackedPos.x : tracked.position.x,
                                         (positionMask & VectorMask.Y) != 0 ? trackedPos.y : tracked.position.y,
                                         (positionMask & VectorMask.Z) != 0 ? trackedPos.z : tracked.position.z);
                
                // Use lag setting (or not)
                if (positionLag == 0)
                {
                    tracked.position = trackedPos;
                }
                else
                {
                    // Damp gets half of deltaTime because UpdateTracking runs in both Update and
                    // LateUpdate, so each frame advances one full deltaTime in total.
                    tracked.position = Damp(tracked.position, trackedPos, positionLag, Time.deltaTime * 0.5f);
                }
            }

            // Track rotation
            if ((properties & TransformProps.Rotation) != 0)
            {
                // Determine up direction
                Vector3 upDir = Vector3.up;
                if (upDirection == OffsetSpace.This)
                {
                    upDir = transform.up;
                }
                else if(upDirection == OffsetSpace.Target)
                {
                    upDir = target.up;
                }

                // Determine forward direction, possibly subtracting the component which is parallel to up
                Vector3 forwardDir = tracker.forward;
                if (forceMaintainUp)
                {
                    // Removes the part of forward that lies along up: forward (0,1,1) with up
                    // (0,1,0) becomes (0,0,1). A forward that is parallel to up leaves a zero
                    // vector.
                    forwardDir = (forwardDir - Vector3.Project(forwardDir, upDir)).normalized;
                }

                Quaternion targetRot = Quaternion.LookRotation(forwardDir, upDir);
                // Multiplying on the right applies rotationOffset in the frame of the computed
                // rotation, not in world space.
                Quaternion trackedRot = targetRot * Quaternion.Euler(rotationOffset);
                
                

                // Use lag setting (or not)
                if (rotationLag == 0)
                {
                    tracked.rotation = trackedRot;
                }
                else
                {
                    tracked.rotation = Damp(tracked.rotation, trackedRot, rotationLag, Time.deltaTime * 0.5f);
                }
            }

            // Track scale
            if ((properties & TransformProps.Scale) != 0)
            {
                // A component-wise product: a local scale of (2,2,2) times (1,0.5,1) gives
                // (2,1,2).
                Vector3 trackedScale = Vector3.Scale(tracker.localScale, scaleMultiplier);

                // Use lag setting (or not)
                if (scaleLag == 0)
                {
                    tracked.localScale = trackedScale;
                }
                else
                {
                    tracked.localScale = Damp(tracked.localScale, trackedScale, scaleLag, Time.deltaTime * 0.5f);
                }
            }

            
        }
    }

    /// <summary>
    /// Stores the current gap between the moving transform and the one it follows.
    /// InverseTransformVector puts it into the space that UpdateTracking converts back from, so
    /// tracking starts without a jump.
    /// </summary>
    [ContextMenu("Set Position Offset To Current")]
    void SetPositionOffsetToCurrent()
    {
      
        // Record current local position
        if (target)
        {
            Transform tracker = reverseTargetRelationship ? transform : target;
            Transform tracked = reverseTargetRelationship ? target : transform;
            if (positionOffsetSpace == OffsetSpace.World)
            {
                positionOffset = tracked.position - tracker.position;
            }
            else if (positionOffsetSpace == OffsetSpace.Target)
            {
                positionOffset = target.InverseTransformVector(tracked.position - tracker.position);
            }
            else if (positionOffsetSpace == OffsetSpace.This)
            {
                positionOffset = transform.InverseTransformVector(tracked.position - tracker.position);
            }
        }
    }

    // Damping stuff

    // used for standardizing speed of effect across frame rates
    public static Vector3 Damp(Vector3 source, Vector3 target, float smoothing, float dt)
    {
        // The gap left after a step is smoothing^dt, so across steps the gaps multiply to
        // smoothing raised to the total time, whatever the frame rate. With smoothing 0.5 and two
        // half-dt calls per frame, half the gap remains after one second and a quarter after two.
        return Vector3.Lerp(source, target, 1 - Mathf.Pow(smoothing, dt));
    }
    public static Quaternion Damp(Quaternion source, Quaternion target, float smoothing, float dt)
    {
        return Quaternion.Lerp(source, target, 1 - Mathf.Pow(smoothing, dt));
    }

    /// <summary>
    /// Bit values, so axes combine with bitwise OR: X|Z is 5.
    /// </summary>
    public enum VectorMask
    {
        X = 1,
        Y = 2,
        Z = 4
    }

    public enum TransformProps
    {
        Position = 1,
        Rotation = 2,
        Scale = 4
    }

    public enum OffsetSpace
    {
        World,
        Target,
        This
    }

    // make drop down multi-select in inspector
    public class EnumFlagsAttribute : PropertyAttribute { }
}
