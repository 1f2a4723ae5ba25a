// Stand-in for UnityEngine.Animation, AnimationClip, AnimationState and TrackedReference: legacy clips whose enabled states advance each frame; Sample() keeps a snapshot.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class TrackedReference
{
    internal TrackedReference() { }
}

public class AnimationClip : Object
{
    /// <summary>Seconds.</summary>
    internal float length;

    internal AnimationClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }
}

public sealed class AnimationState : TrackedReference
{
    readonly AnimationClip m_Clip;
    readonly string m_Name;
    float m_Time;

    internal AnimationState(AnimationClip clip, string name)
    {
        m_Clip = clip;
        m_Name = name;
    }

    public AnimationClip clip { get { return m_Clip; } }
    public string name { get { return m_Name; } }
    /// <summary>An enabled state plays: its time advances each frame.</summary>
    public bool enabled { internal get; set; }
    public float weight { internal get; set; }
    public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }
    public float time { get { return m_Time; } set { m_Time = value; } }

    /// <summary>time / length (0 for an empty clip).</summary>
    public float normalizedTime
    {
        get { return length > 0f ? m_Time / length : 0f; }
        set { m_Time = value * length; }
    }
}

public sealed class Animation : Behaviour, IEnumerable
{
    /// <summary>One state's values at the last Sample().</summary>
    internal struct SampledState
    {
        internal string name;
        internal float time, weight;
        internal bool enabled;
    }

    [SerializeField] internal List<AnimationClip> m_Clips;
    [SerializeField] internal List<string> m_ClipNames;
    [SerializeField] internal bool m_PlayAutomatically = true;
    List<AnimationState> m_States;
    internal List<SampledState> sampled = new List<SampledState>();
    internal int sampleCount;

    internal Animation() { }

    List<AnimationState> states
    {
        get
        {
            if (m_States == null || m_States.Count != m_Clips.Count)
                m_States = m_Clips.Select((c, i) => new AnimationState(c, m_ClipNames[i])).ToList();
            return m_States;
        }
    }

    /// <summary>Adds the clip under newName (a copy so named when the names differ); an existing clip of that name is replaced.</summary>
    internal void AddClip(AnimationClip clip, string newName)
    {
        List<AnimationState> list = states;
        int i = m_ClipNames.IndexOf(newName);
        if (i >= 0)
        {
            m_Clips.RemoveAt(i);
            m_ClipNames.RemoveAt(i);
            list.RemoveAt(i);
        }
        if (clip.name != newName)
            clip = new AnimationClip(newName, clip.length);
        m_Clips.Add(clip);
        m_ClipNames.Add(newName);
        list.Add(new AnimationState(clip, newName));
    }

    public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

    public int GetClipCount() { return m_Clips.Count; }

    public bool playAutomatically { internal get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

    public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

    /// <summary>Applies every state's current time, weight and enabled flag at once: kept in <see cref="sampled"/>.</summary>
    public void Sample()
    {
        sampled = states.Select(s => new SampledState
        {
            name = s.name, time = s.time, weight = s.weight, enabled = s.enabled,
        }).ToList();
        sampleCount++;
    }

    /// <summary>Rewinds every state to 0 and disables it.</summary>
    public void Stop()
    {
        foreach (AnimationState s in states)
        {
            s.time = 0f;
            s.enabled = false;
        }
    }

    /// <summary>With playAutomatically, the first (default) clip starts playing when the component is enabled.</summary>
    void OnEnable()
    {
        if (!m_PlayAutomatically || states.Count == 0)
            return;
        Stop();
        states[0].enabled = true;
        states[0].weight = 1f;
    }

    /// <summary>Enabled states advance; one that reaches its end stops and rewinds (the engine's default wrap mode, Once).</summary>
    void Update()
    {
        foreach (AnimationState s in states)
        {
            if (!s.enabled)
                continue;
            s.time += Time.deltaTime;
            if (s.time >= s.length)
            {
                s.time = 0f;
                s.enabled = false;
            }
        }
    }
}
