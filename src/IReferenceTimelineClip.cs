using UnityEngine.Timeline;

/// <summary>
/// Implemented by playable behaviours that keep a reference to the timeline clip they play for.
/// </summary>
public interface IReferenceTimelineClip
{
    TimelineClip timelineClip { get; set; }
}
