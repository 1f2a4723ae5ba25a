// Implemented by playable behaviours that keep a reference to the timeline clip they play for.
using UnityEngine.Timeline;

public interface IReferenceTimelineClip
{
    TimelineClip timelineClip { get; set; }
}
