/*
 * Timeline track bound to a UI Image that accepts SpriteSequenceClip clips and blends them through
 * one SpriteSequenceMixerBehaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Timeline;

[TrackColor(0.3235294f, 0.2683391f, 0.1855536f)]
[TrackClipType(typeof(SpriteSequenceClip))]
[TrackBindingType(typeof(Image))]
public class SpriteSequenceTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        // The mixer gets one input slot per clip on the track.
        return ScriptPlayable<SpriteSequenceMixerBehaviour>.Create (graph, inputCount);
    }
    public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
    {
        base.GatherProperties(director, driver);
    }
}
