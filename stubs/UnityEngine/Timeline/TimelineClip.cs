// Stand-in for UnityEngine.Timeline's clip types: TimelineClip, ClipCaps, ITimelineClipAsset, IPropertyCollector and the track attributes.
using System;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    /// <summary>A range [start, end) of a track that plays one asset.</summary>
    public class TimelineClip
    {
        readonly TrackAsset m_ParentTrack;

        internal TimelineClip(TrackAsset parentTrack) { m_ParentTrack = parentTrack; }

        public Object asset { get; internal set; }

        public string displayName { internal get; set; }

        public TrackAsset parentTrack { get { return m_ParentTrack; } }

        public double start { get; internal set; }

        internal double duration { get; set; }

        internal double end { get { return start + duration; } }
    }

    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1,
        Extrapolation = 2,
        ClipIn = 4,
        SpeedMultiplier = 8,
        Blending = 16,
        All = Looping | Extrapolation | ClipIn | SpeedMultiplier | Blending
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public interface IPropertyCollector
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        internal readonly Type m_Type;

        public TrackBindingTypeAttribute(Type type) { m_Type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackClipTypeAttribute : Attribute
    {
        /// <summary>
        /// In this stub the clip type is ignored; Unity's TrackClipTypeAttribute keeps it as
        /// inspectedType.
        /// </summary>
        public TrackClipTypeAttribute(Type clipClass) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        /// <summary>
        /// The colour is dropped here, whereas Unity's attribute stores it in its color property.
        /// </summary>
        public TrackColorAttribute(float r, float g, float b) { }
    }
}
