/*
 * Timeline track bound to a CanvasGroup that accepts CanvasGroupAlphaClip clips and blends them
 * through CanvasGroupAlphaMixerBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace UGUI
{
    [TrackColor(0f, 0.4866645f, 1f)]
    [TrackClipType(typeof(CanvasGroupAlphaClip))]
    [TrackBindingType(typeof(CanvasGroup))]
    public class CanvasGroupAlphaTrack : TrackAsset
    {
        public List<TimelineClip> timelineClips;

        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // Each time the mixer is built, every clip's display name is refreshed from its alpha,
            // so labels follow edited values.
            this.SetClipDisplayNames();
            return ScriptPlayable<CanvasGroupAlphaMixerBehaviour>.Create(graph, inputCount);
        }

        public Playable CreatePlayable(PlayableGraph graph, GameObject go, TimelineClip clip)
        {
            // The base class builds the clip's playable; this explicit cast throws if the playable
            // does not wrap a CanvasGroupAlphaBehaviour.
            var playable = (ScriptPlayable<CanvasGroupAlphaBehaviour>)base.CreatePlayable(graph, go, clip);
            return playable;
        }

        public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
            base.GatherProperties(director, driver);
        }
    }
}
