// Stand-in for the LeanTween tween library: delayed calls, value, move, rotate, scale and canvas-alpha tweens with their eases, advanced every frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four ease types exist here, and Ease treats notUsed and linear the same; LeanTween's own
/// LeanTweenType has many more, such as easeInQuad, easeOutCubic and punch.
/// </summary>
public enum LeanTweenType
{
    notUsed,
    linear,
    easeInOutQuad,
    easeInOutBack,
}

/// <summary>
/// LeanTween also offers move, rotateAround, color and other tweens, cancel by id, and pause and
/// resume; this stub keeps only the calls below and cancel by GameObject.
/// </summary>
public static class LeanTween
{
    internal static readonly List<LTDescr> s_Tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.FrameUpdate += Update;
        Engine.ResetState += () => s_Tweens.Clear();
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Alpha, canvasGroup, canvasGroup ? canvasGroup.gameObject : null, new Vector3(to, 0f), time));
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(new LTDescr(LTDescr.Kind.Call, null, null, Vector3.zero, delayTime) { m_OnComplete = callback });
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(new LTDescr(LTDescr.Kind.Call, gameObject, gameObject, Vector3.zero, delayTime) { m_OnComplete = callback });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocal, gameObject, gameObject, to, time));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocalX, gameObject, gameObject, new Vector3(to, 0f), time));
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.RotateLocal, gameObject, gameObject, to, time));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, gameObject, to, time));
    }

    public static LTDescr value(float from, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Value, null, null, new Vector3(to, 0f), time) { m_From = new Vector3(from, 0f) });
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Value, gameObject, gameObject, new Vector3(to, 0f), time) { m_From = new Vector3(from, 0f) });
    }

    /// <summary>Drops every tween tied to the GameObject (delayed calls included) without calling onComplete.</summary>
    public static void cancel(GameObject gameObject)
    {
        if (ReferenceEquals(gameObject, null))
            return;
        foreach (LTDescr d in s_Tweens)
            if (ReferenceEquals(d.m_Owner, gameObject))
                d.m_Done = true;
        s_Tweens.RemoveAll(d => d.m_Done);
    }

    static LTDescr Add(LTDescr d)
    {
        if (d.m_Tied && !UnityEngine.Object.IsAlive(d.m_Target))
            Debug.LogWarning("LeanTween: the tween's target is null or destroyed; the tween is dropped.");
        s_Tweens.Add(d);
        return d;
    }

    /// <summary>One frame: each tween not started this very frame advances by Time.deltaTime.</summary>
    static void Update()
    {
        foreach (LTDescr d in s_Tweens.ToArray())
        {
            if (d.m_Done || d.m_Frame == Time.frameCount)
                continue;
            if (d.m_Tied && !UnityEngine.Object.IsAlive(d.m_Target))
                d.m_Done = true;
            else
                d.Step(Time.deltaTime);
        }
        s_Tweens.RemoveAll(d => d.m_Done);
    }

    /// <summary>The eases, from their formulas (Penner); t in [0, 1], 0 → 0 and 1 → 1.</summary>
    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
            case LeanTweenType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                float u = 2f * t;
                if (u < 1f)
                    return u * u * ((s + 1f) * u - s) / 2f;
                u -= 2f;
                return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
            default:
                return t;
        }
    }
}

/// <summary>One tween: what it moves, its timing and ease, and its callbacks.</summary>
public class LTDescr
{
    /// <summary>
    /// LTDescr here has only the ease, callback and repeat setters; LeanTween's setDelay,
    /// setLoopPingPong, setIgnoreTimeScale and the rest are absent, so every tween starts at once
    /// and runs in scaled time.
    /// </summary>
    internal enum Kind { Call, Value, Alpha, MoveLocal, MoveLocalX, RotateLocal, Scale }

    internal readonly Kind m_Kind;
    /// <summary>The object whose loss drops the tween (a GameObject or a CanvasGroup); m_Tied when one was given.</summary>
    internal readonly UnityEngine.Object m_Target;
    internal readonly bool m_Tied;
    /// <summary>The GameObject cancel(gameObject) finds the tween by.</summary>
    internal readonly GameObject m_Owner;
    internal readonly float m_Duration;
    internal readonly int m_Frame = Time.frameCount;
    internal Vector3 m_From, m_To;
    internal float m_Elapsed;
    internal bool m_Started, m_Done;
    internal int m_Loops = 1;
    internal LeanTweenType m_Ease = LeanTweenType.linear;
    internal Action m_OnComplete;
    internal Action<float> m_OnUpdate;

    internal LTDescr(Kind kind, UnityEngine.Object target, GameObject owner, Vector3 to, float duration)
    {
        m_Kind = kind;
        m_Target = target;
        m_Tied = (kind != Kind.Call && kind != Kind.Value) || !ReferenceEquals(target, null);
        m_Owner = owner;
        m_To = to;
        m_Duration = duration;
    }

    public LTDescr setEase(LeanTweenType easeType) { m_Ease = easeType; return this; }

    public LTDescr setEaseInOutQuad() { return setEase(LeanTweenType.easeInOutQuad); }

    public LTDescr setEaseInOutBack() { return setEase(LeanTweenType.easeInOutBack); }

    public LTDescr setOnComplete(Action onComplete) { m_OnComplete = onComplete; return this; }

    public LTDescr setOnUpdate(Action<float> onUpdate) { m_OnUpdate = onUpdate; return this; }

    /// <summary>Runs the tween this many times (a negative count: until cancelled); a delayed call fires on every run.</summary>
    public LTDescr setRepeat(int repeat) { m_Loops = repeat == 0 ? 1 : repeat; return this; }

    Transform transform { get { return m_Owner.transform; } }

    /// <summary>Advances by dt: reads the start value on the first step, applies the eased value, ends exactly on the target.</summary>
    internal void Step(float dt)
    {
        if (!m_Started)
        {
            m_Started = true;
            ReadStart();
        }
        m_Elapsed += dt;
        bool end = m_Elapsed >= m_Duration - 1e-5f;
        float ratio = end ? 1f : LeanTween.Ease(m_Ease, m_Elapsed / m_Duration);
        Vector3 v = end ? m_To : Vector3.LerpUnclamped(m_From, m_To, ratio);
        Apply(v);
        if (m_OnUpdate != null)
        {
            float value = m_Kind == Kind.Value || m_Kind == Kind.Alpha || m_Kind == Kind.MoveLocalX ? v.x : ratio;
            Engine.Guard(() => m_OnUpdate(value));
        }
        if (!end || m_Done)
            return;
        if (m_Loops < 0 || --m_Loops > 0)
        {
            m_Elapsed = m_Duration > 0f ? (m_Elapsed - m_Duration) % m_Duration : 0f;
            if (m_Kind == Kind.Call && m_OnComplete != null)
                Engine.Guard(m_OnComplete);
            return;
        }
        m_Done = true;
        if (m_OnComplete != null)
            Engine.Guard(m_OnComplete);
    }

    void ReadStart()
    {
        switch (m_Kind)
        {
            case Kind.Alpha: m_From = new Vector3(((CanvasGroup)m_Target).alpha, 0f); break;
            case Kind.MoveLocal: m_From = transform.localPosition; break;
            case Kind.MoveLocalX: m_From = new Vector3(transform.localPosition.x, 0f); break;
            case Kind.Scale: m_From = transform.localScale; break;
            case Kind.RotateLocal:
                // Each angle turns the short way round from the current local angles.
                m_From = transform.localEulerAngles;
                m_To = new Vector3(Closest(m_From.x, m_To.x), Closest(m_From.y, m_To.y), Closest(m_From.z, m_To.z));
                break;
        }
    }

    static float Closest(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        else if (d < -180f) d += 360f;
        return from + d;
    }

    void Apply(Vector3 v)
    {
        switch (m_Kind)
        {
            case Kind.Alpha: ((CanvasGroup)m_Target).alpha = v.x; break;
            case Kind.MoveLocal: transform.localPosition = v; break;
            case Kind.MoveLocalX: transform.localPosition = new Vector3(v.x, transform.localPosition.y, transform.localPosition.z); break;
            case Kind.Scale: transform.localScale = v; break;
            case Kind.RotateLocal: transform.localRotation = Quaternion.Euler(v); break;
        }
    }
}
