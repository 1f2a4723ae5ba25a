// Jobs P1-P4: timeline tracks, completion events, reverse play and the timeline helpers, on directors stepped frame by frame.
using System.Linq;
using TimelineExtension;
using UGUI;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a TimelineAsset in code, binds its tracks on a PlayableDirector and advances
/// the engine with World.Step or World.Run. The assertions therefore read the bound object after
/// real frames, except where a test calls Evaluate itself.
/// </summary>
public class TimelineTests
{
    /// <summary>
    /// Puts the director on a fresh GameObject with the asset already assigned. The default None
    /// extrapolation lets a played director run off its end, so each test that wants Hold or Loop
    /// has to pass it in.
    /// </summary>
    static PlayableDirector Director(TimelineAsset tl, DirectorWrapMode mode = DirectorWrapMode.None, string name = "director")
    {
        PlayableDirector d = new GameObject(name).AddComponent<PlayableDirector>();
        d.playableAsset = tl;
        d.extrapolationMode = mode;
        return d;
    }

    /// <summary>
    /// A clip whose template alpha is a. That value is what the track writes while the clip is
    /// active, and it is also what the clip's display name is built from.
    /// </summary>
    static CanvasGroupAlphaClip Alpha(float a) { return new CanvasGroupAlphaClip { name = "alpha", template = { alpha = a } }; }

    // Steps to director time t (the first evaluation is at 0).
    static void At(double t, PlayableDirector d) { while (d.time < t - 1e-6 && d.state == PlayState.Playing) World.Step(); }

    /// <summary>
    /// The clips cover 0–1 s at 0.2 and 2–3 s at 0.8, and the group's own alpha is 0.5. Past the 3
    /// s end, None hands the group back its 0.5 while Hold keeps the last clip's 0.8.
    /// </summary>
    [Theory]
    [InlineData(DirectorWrapMode.None, 0.5f)]
    [InlineData(DirectorWrapMode.Hold, 0.8f)]
    public void CanvasGroupAlphaTrackBlendsClipsAndRestoresDefault(DirectorWrapMode mode, float atEnd)
    {
        World.Fresh();
        CanvasGroup group = new GameObject("group").AddComponent<CanvasGroup>();
        group.alpha = 0.5f;
        TimelineAsset tl = new TimelineAsset();
        CanvasGroupAlphaTrack track = tl.CreateTrack<CanvasGroupAlphaTrack>(null, "alpha");
        TimelineClip a = track.AddClip(0, 1, Alpha(0.2f)), b = track.AddClip(2, 1, Alpha(0.8f));
        PlayableDirector d = Director(tl, mode);
        d.SetGenericBinding(track, group);
        d.Play();
        float[] seen = new float[3];
        for (int i = 0; i < 3; i++)
        {
            // Sampling at 0.5, 1.5 and 2.5 s puts the first and last reads in the middle of a clip
            // and the second in the 1–2 s gap. In that gap the track shows the group's default
            // 0.5, not a blend of the two clips.
            At(i + 0.5, d);
            seen[i] = group.alpha;
        }
        Assert.Equal(new[] { 0.2f, 0.5f, 0.8f }, seen);
        // A clip's display name is "Alpha: " followed by its template alpha.
        Assert.Equal("Alpha: 0.2", a.displayName);
        Assert.Equal("Alpha: 0.8", b.displayName);
        // One more second carries the director from 2.5 s past the 3 s end, so the alpha now
        // depends on the wrap mode under test.
        World.Run(1);
        Assert.Equal(atEnd, group.alpha);
        // Stop restores the 0.5 the group had before binding, whichever wrap mode held the last
        // value.
        d.Stop();
        Assert.Equal(0.5f, group.alpha);
    }

    /// <summary>
    /// The first clip spreads 4 sprites over 2 s, so each shows for 0.5 s: 0.6 gives s1, 1.2 gives
    /// s2 and 1.8 gives s3. At 2.5 s, between the clips, s3 stays. The second clip spreads 2
    /// sprites over 1 s from 3 s, so 3.2 and 3.7 give s4 and s5.
    /// </summary>
    [Fact]
    public void SpriteSequenceShowsFrameForLocalTimeAndHoldsLastBetweenClips()
    {
        World.Fresh();
        Image image = new GameObject("image").AddComponent<Image>();
        Sprite[] s = Enumerable.Range(0, 6).Select(i => new Sprite("s" + i)).ToArray();
        TimelineAsset tl = new TimelineAsset();
        SpriteSequenceTrack track = tl.CreateTrack<SpriteSequenceTrack>();
        track.AddClip(0, 2, new SpriteSequenceClip { template = { sprites = s.Take(4).ToArray() } });
        track.AddClip(3, 1, new SpriteSequenceClip { template = { sprites = s.Skip(4).ToArray() } });
        PlayableDirector d = Director(tl);
        d.SetGenericBinding(track, image);
        d.Play();
        // At(0.0) takes no step at all. This step gives the director the evaluation at time 0 that
        // the first read of image.sprite needs.
        World.Step();
        string seen = "";
        foreach (double t in new[] { 0.0, 0.6, 1.2, 1.8, 2.5, 3.2, 3.7 })
        {
            At(t, d);
            seen += image.sprite.name + " ";
        }
        Assert.Equal("s0 s1 s2 s3 s3 s4 s5 ", seen);
    }

    /// <summary>
    /// The first clip sets the weight to 0.75 and the second to 2. In the gap, and again after the
    /// end with None extrapolation, the weight goes back to the component's own 0.25. The display
    /// name is "MPB Weight = " followed by the template weight.
    /// </summary>
    [Fact]
    public void MpbTrackDrivesMassPropertyBlockWeight()
    {
        World.Fresh();
        MassPropertyBlock mpb = new GameObject("mpb").AddComponent<MassPropertyBlock>();
        mpb.weight = 0.25f;
        TimelineAsset tl = new TimelineAsset();
        MPBPlayableTrack track = tl.CreateTrack<MPBPlayableTrack>();
        TimelineClip clip = track.AddClip(0, 1, new MPBPlayableClip { template = { weight = 0.75f } });
        track.AddClip(2, 1, new MPBPlayableClip { template = { weight = 2f } });
        PlayableDirector d = Director(tl);
        d.SetGenericBinding(track, mpb);
        d.Play();
        float[] seen = new float[3];
        for (int i = 0; i < 3; i++)
        {
            At(i + 0.5, d);
            seen[i] = mpb.weight;
        }
        Assert.Equal(new[] { 0.75f, 0.25f, 2f }, seen);
        Assert.Equal("MPB Weight = 0.75", clip.displayName);
        World.Run(1);
        Assert.Equal(0.25f, mpb.weight);
    }

    /// <summary>
    /// The listener on the director's EventTable counts calls to "Go". A manual Evaluate inside
    /// that clip at 1.5 s fires nothing; only playback through the clip fires it. A clip with no
    /// name is labelled "&lt;&lt;Empty&gt;&gt;".
    /// </summary>
    [Fact]
    public void EventClipFiresTableEventOnPlaybackOnlyAndLabelsClips()
    {
        World.Fresh();
        TimelineAsset tl = new TimelineAsset();
        EventTrack track = tl.CreateTrack<EventTrack>();
        TimelineClip go = track.AddClip(1, 2, new EventClip { eventName = "Go" });
        TimelineClip empty = track.AddClip(3, 1, new EventClip());
        TimelineClip missing = track.AddClip(4, 1, new EventClip { eventName = "Nope" });
        PlayableDirector d = Director(tl);
        int fired = 0;
        d.gameObject.AddComponent<EventTable>().GetEvent("Go", true).AddListener(() => fired++);
        d.time = 1.5;
        d.Evaluate();
        Assert.Equal(0, fired);
        Assert.Equal(new[] { "Go", "<<Empty>>", "Nope" }, new[] { go.displayName, empty.displayName, missing.displayName });
        d.Stop();
        d.Play();
        // At 0.9 s the "Go" clip, which starts at 1 s, has not begun. The following five seconds
        // run the director through all three clips to its end, and the test expects exactly one
        // call. The "Nope" clip, which has no table entry, must not throw.
        At(0.9, d);
        Assert.Equal(0, fired);
        World.Run(5);
        Assert.Equal(1, fired);
        Assert.Equal(PlayState.Paused, d.state);
        Assert.Empty(Engine.s_Exceptions);
    }

    /// <summary>
    /// A one-second timeline fires the completion event once on reaching its end with Hold or None,
    /// and never with Loop. A Stop followed by Play lets it fire a second time. Destroying the
    /// director empties the per-director map kept by TimelineEvents.
    /// </summary>
    [Theory]
    [InlineData(DirectorWrapMode.Hold, 1)]
    [InlineData(DirectorWrapMode.None, 1)]
    [InlineData(DirectorWrapMode.Loop, 0)]
    public void OnCompleteFiresOnceAtEndAgainAfterReplayAndGoesWithDirector(DirectorWrapMode mode, int once)
    {
        World.Fresh();
        TimelineAsset tl = new TimelineAsset();
        tl.CreateTrack<EventTrack>().AddClip(0, 1, new EventClip());
        PlayableDirector d = Director(tl, mode);
        int fired = 0;
        d.GetOnCompleteEvent().AddListener(() => fired++);
        // The extension method and the static TimelineEvents call hand back the same event
        // instance, so listeners added through either one are shared.
        Assert.Same(d.GetOnCompleteEvent(), TimelineEvents.GetOnCompleteEvent(d));
        d.Play();
        World.Run(0.9f);
        Assert.Equal(0, fired);
        World.Run(1);
        Assert.Equal(once, fired);
        World.Run(1);
        Assert.Equal(once, fired);
        d.Stop();
        World.Step();
        d.Play();
        World.Run(2);
        Assert.Equal(2 * once, fired);
        // Grabs the private onCompleteEvents dictionary before the director goes, so its emptying
        // can be checked after the destroy.
        var events = SceneKit.Get<System.Collections.IDictionary>(Object.FindObjectOfType<TimelineEvents>(), "onCompleteEvents");
        Object.Destroy(d.gameObject);
        World.Step(2);
        Assert.Empty(events);
        Assert.Empty(Engine.s_Exceptions);
    }

    /// <summary>
    /// Puts the group, the director and component T on one object. The alpha clips cover 0–1 s at
    /// 0.2 and 1–2 s at 0.8 over the group's own 0.5, giving a 2 s timeline. The asset is assigned
    /// after the binding.
    /// </summary>
    static (PlayableDirector, CanvasGroup) AlphaDirector<T>() where T : MonoBehaviour
    {
        GameObject go = new GameObject("reverse");
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.alpha = 0.5f;
        go.AddComponent<PlayableDirector>();
        go.AddComponent<T>();
        TimelineAsset tl = new TimelineAsset();
        CanvasGroupAlphaTrack track = tl.CreateTrack<CanvasGroupAlphaTrack>();
        track.AddClip(0, 1, Alpha(0.2f));
        track.AddClip(1, 1, Alpha(0.8f));
        PlayableDirector d = go.GetComponent<PlayableDirector>();
        d.SetGenericBinding(track, group);
        d.playableAsset = tl;
        return (d, group);
    }

    /// <summary>
    /// PlayBackward starts just under the 2 s end, at 1.99, and applies 0.8 at once. One second
    /// later the time is 0.99 and the alpha 0.2, while the director itself reports Paused. Time
    /// then stops at exactly 0 with the default alpha back, and further frames leave it at 0.
    /// </summary>
    [Fact]
    public void PlayBackwardRunsTimeDownToZeroAndStops()
    {
        World.Fresh();
        var (d, group) = AlphaDirector<ReverseTimeline>();
        World.Step();
        d.GetComponent<ReverseTimeline>().PlayBackward();
        Assert.Equal(1.99, d.time, 5);
        Assert.Equal(0.8f, group.alpha);
        World.Run(1);
        Assert.Equal(0.99, d.time, 4);
        Assert.Equal(0.2f, group.alpha);
        Assert.Equal(PlayState.Paused, d.state);
        World.Run(1.1f);
        Assert.Equal(0.0, d.time);
        Assert.Equal(0.5f, group.alpha);
        World.Run(0.5f);
        Assert.Equal(0.0, d.time);
    }

    /// <summary>
    /// The group keeps 0.5 until the first frame. That frame applies the first clip's 0.2 and
    /// leaves the director paused at a tiny positive time below 1e-40.
    /// </summary>
    [Fact]
    public void SampleTimelineAtStartAppliesFirstFrame()
    {
        World.Fresh();
        var (d, group) = AlphaDirector<SampleTimelineAtStart>();
        Assert.Equal(0.5f, group.alpha);
        World.Step();
        Assert.Equal(0.2f, group.alpha);
        Assert.True(d.time > 0 && d.time < 1e-40);
        Assert.Equal(PlayState.Paused, d.state);
    }

    /// <summary>
    /// Implementing IReferenceTimelineClip is what lets SetTimelineClip store a clip on this
    /// behaviour's playable.
    /// </summary>
    class RefBehaviour : PlayableBehaviour, IReferenceTimelineClip
    {
        public TimelineClip timelineClip { get; set; }
    }

    /// <summary>
    /// The clip playables get local times written directly, and the test expects real durations of
    /// 3 and 4 s. Normalised time is local time over real duration: 1.5 / 3 = 0.5 and 1 / 4 = 0.25.
    /// </summary>
    [Fact]
    public void NormalizedTimeRealDurationAndClipReferences()
    {
        World.Fresh();
        TimelineAsset tl = new TimelineAsset();
        EventTrack track = tl.CreateTrack<EventTrack>();
        TimelineClip clip = track.AddClip(0, 3, new EventClip());
        track.AddClip(3, 1000004, new EventClip());
        PlayableGraph graph = PlayableGraph.Create(null);
        // Input 0 of the timeline playable is the mixer of its only track; the mixer's inputs are
        // the clips in order.
        Playable mixer = tl.CreatePlayable(graph, new GameObject("owner")).GetInput(0);
        mixer.GetInput(0).m_Node.m_Time = 1.5;
        mixer.GetInput(1).m_Node.m_Time = 1;
        Assert.Equal(new[] { 3.0, 4.0 }, new[] { mixer.GetRealDuration(0), mixer.GetRealDuration(1) });
        Assert.Equal(new[] { 0.5, 0.25 }, new[] { mixer.GetNormalizedTime(0), mixer.GetNormalizedTime(1) });

        ScriptPlayable<RefBehaviour> refs = ScriptPlayable<RefBehaviour>.Create(graph);
        refs.SetTimelineClip(clip);
        Assert.Same(clip, refs.GetTimelineClip());
        // CanvasGroupAlphaBehaviour does not implement the interface, so setting a clip on it
        // stores nothing and reading gives null. A default playable also reads as null.
        ScriptPlayable<CanvasGroupAlphaBehaviour> plain = ScriptPlayable<CanvasGroupAlphaBehaviour>.Create(graph);
        plain.SetTimelineClip(clip);
        Assert.Null(plain.GetTimelineClip());
        Assert.Null(default(ScriptPlayable<RefBehaviour>).GetTimelineClip());
    }

    /// <summary>
    /// The director picked is the one on the clip's own timeline whose time equals clip start plus
    /// progress. For top, 2 + 0.5 = 2.5 matches late; elsewhere also sits at 2.5 but plays another
    /// asset. The grouped clip gives 1 + 0.25 = 1.25, which is early. For 2 + 0.2 = 2.2 no director
    /// matches.
    /// </summary>
    [Fact]
    public void PlayingDirectorIsTheOneOnTheClipsTimelineAtStartPlusProgress()
    {
        World.Fresh();
        TimelineAsset tl = new TimelineAsset(), other = new TimelineAsset();
        GroupTrack group = tl.CreateTrack<GroupTrack>();
        TimelineClip top = tl.CreateTrack<EventTrack>().AddClip(2, 1, new EventClip());
        TimelineClip grouped = tl.CreateTrack<EventTrack>(group).AddClip(1, 1, new EventClip());
        PlayableDirector early = Director(tl), late = Director(tl), elsewhere = Director(other);
        early.time = 1.25;
        late.time = 2.5;
        elsewhere.time = 2.5;
        Assert.Same(late, top.GetPlayingDirector(0.5));
        Assert.Same(early, grouped.GetPlayingDirector(0.25));
        Assert.Null(top.GetPlayingDirector(0.2));
    }
}
