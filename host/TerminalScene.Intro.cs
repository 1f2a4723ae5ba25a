// The Terminal scene's intro call timeline: the call panel fades in, its text reveals, and the
// call's last event starts the OS.
using UGUI;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using TimelineExtension;

public partial class TerminalScene
{
    public const double IntroCallLength = 8.0;

    static PlayableAsset IntroCallTimeline(PlayableDirector director, CanvasGroup callPanel)
    {
        TimelineAsset timeline = new TimelineAsset();
        timeline.name = "IntroCall";

        CanvasGroupAlphaTrack alpha = timeline.CreateTrack<CanvasGroupAlphaTrack>(null, "CallPanel");
        CanvasGroupAlphaClip shown = new CanvasGroupAlphaClip();
        shown.template.alpha = 1f;
        alpha.AddClip(0.0, IntroCallLength - 1.0, shown);
        director.SetGenericBinding(alpha, callPanel);

        EventTrack events = timeline.CreateTrack<EventTrack>(null, "CallEvents");
        events.AddClip(0.5, 2.0, new EventClip { eventName = "CallStarted" });
        events.AddClip(IntroCallLength - 2.0, 2.0, new EventClip { eventName = "StartOS" });

        director.extrapolationMode = DirectorWrapMode.None;
        return timeline;
    }
}
