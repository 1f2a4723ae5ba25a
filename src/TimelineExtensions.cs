using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;
using UnityEngine.Timeline;

public static class IClipDisplayNameExtensions
{
    /// <summary>
    /// A clip whose asset does not implement IClipDisplayName gets a null from the cast. The
    /// exception is swallowed and the clip keeps its current name.
    /// </summary>
    public static void SetClipDisplayNames(this TrackAsset asset)
    {
        foreach (TimelineClip clip in asset.GetClips())
        {
            try
            {
                IClipDisplayName clipDisp = clip.asset as IClipDisplayName;
                clip.displayName = clipDisp.GetDisplayName();
            }
            catch
            {
                continue;
            }
        }
    }
}

public static class ReferenceTimelineClipExtensions
{
    /// <summary>
    /// The clip is stored only on behaviours that implement IReferenceTimelineClip. Any other
    /// behaviour just logs an error.
    /// </summary>
    public static void SetTimelineClip<T>(this ScriptPlayable<T> playable, TimelineClip clip)
        where T : class, IPlayableBehaviour, new()
    {
        if (playable.GetBehaviour() != null)
        {
            if (playable.GetBehaviour() is IReferenceTimelineClip)
                (playable.GetBehaviour() as IReferenceTimelineClip).timelineClip = clip;
            else 
                LogImplementationError<T>();
        }
        else
            Debug.Log("Playable has no behaviour!");
    }

    /// <summary>
    /// Returns null when there is no behaviour, or when the behaviour does not implement
    /// IReferenceTimelineClip.
    /// </summary>
    public static TimelineClip GetTimelineClip<T>(this ScriptPlayable<T> playable)
        where T : class, IPlayableBehaviour, new()
    {
        if (playable.GetBehaviour() != null)
        {
            if (playable.GetBehaviour() is IReferenceTimelineClip)
                return (playable.GetBehaviour() as IReferenceTimelineClip).timelineClip;
            else
                LogImplementationError<T>();
        }
        else
            Debug.Log("Playable has no behaviour!");

        return null;
    }
    
    public static void LogImplementationError<T>()
    {
        Debug.LogError(typeof(T).Name + " doesn't implement IReferenceTimelineClip");
    }

    /// <summary>
    /// Scans every director in the scene on each call. Returns one whose asset owns the clip's
    /// track and whose time equals the clip's start plus progress, or null if none does.
    /// </summary>
    public static PlayableDirector GetPlayingDirector(this TimelineClip clip, double progress)
    {
        // Find all directors that correspond with the clip's trackAsset.
        System.Collections.Generic.List<PlayableDirector> directors = new System.Collections.Generic.List<PlayableDirector>(GameObject.FindObjectsOfType<PlayableDirector>());
        PlayableAsset matchingAsset = clip.parentTrack.parent;
        // A track inside a group has the GroupTrack as its parent, so the timeline asset is taken
        // from the track instead.
        if (matchingAsset.GetType() == typeof(GroupTrack))
        {
            // If we are dealing with a group track we need to the clip's base asset to find the PlayableDirector.
            matchingAsset = clip.parentTrack.timelineAsset;
        }
        directors.RemoveAll((PlayableDirector obj) => { return obj.playableAsset != matchingAsset; });
        
        // The times are compared exactly, so start 2.0 and progress 0.5 match only a director at
        // exactly 2.5.
        double time = clip.start + progress;
        // Find the director with the matching time.
        PlayableDirector result = directors.Find((PlayableDirector obj) => { return obj.time == time; });
        
        return result;
    }
}

public static class TimelineExtensions
{
    /// <summary>
    /// For example, an input at time 1.5 with a real duration of 3 gives 0.5.
    /// </summary>
    public static double GetNormalizedTime(this Playable playable, int index)
    {
        var inputPlayable = playable.GetInput(index);
        
        return (inputPlayable.GetTime() / GetRealDuration(playable, index));
    }


    /// <summary>
    /// Strips the 1000000 offset from oversized durations, so 1000003 gives 3.
    /// </summary>
    public static double GetRealDuration(this Playable playable, int index)
    {
        var inputPlayable = playable.GetInput(index);

        var duration = inputPlayable.GetDuration();
        var globalTime = playable.GetTime();

        // Basic infinite loop checks
        // Has to start at 0 and Global time cant be 0 (Timeline will set the time of the playable once on start outside of .start)
        //  INFNATE LOOPING IS DISABLED
        var isLoop = false;
        // If we have the maximum duration, we know we have an infinite timeline
        var isInfinite = inputPlayable.GetDuration() > 1000000;

        // If the clip is infinite, lets subtract 1000000 from the duration to find the real clip duration, so our normalized time is accurate
        if (isInfinite)
        {
            duration -= 1000000;
        }

        // If we didnt go past the first iteration, we need to normalize time differently
        if (isLoop)
        {
            duration -= inputPlayable.GetTime() - globalTime;
        }

        return duration;
    }
}
