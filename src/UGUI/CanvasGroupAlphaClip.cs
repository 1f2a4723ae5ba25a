/*
 * Timeline clip carrying a target CanvasGroup alpha; each clip builds a CanvasGroupAlphaBehaviour
 * playable from its template, and its display name shows that alpha.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace UGUI
{
    [Serializable]
    public class CanvasGroupAlphaBehaviour : PlayableBehaviour
    {
        public float alpha;
    }

    [Serializable]
    public class CanvasGroupAlphaClip : PlayableAsset, ITimelineClipAsset, IClipDisplayName
    {
        public CanvasGroupAlphaBehaviour template = new CanvasGroupAlphaBehaviour();

        public ClipCaps clipCaps
        {
            // ClipCaps.All enables every clip capability in the Timeline editor, including
            // blending, looping and speed.
            get { return ClipCaps.All; }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<CanvasGroupAlphaBehaviour>.Create(graph, template);
            return playable;
        }

        public string GetDisplayName()
        {
            // SetClipDisplayNames in TimelineExtensions reads this to label the clip, for example
            // "Alpha: 0.5".
            return "Alpha: " + template.alpha;
        }
    }
}
