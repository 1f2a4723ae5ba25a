/*
 * Timeline track bound to a MassPropertyBlock. It holds MPBPlayableClips and mixes them through
 * one MPBPlayableMixerBehaviour that has an input for each clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(0.855f, 0.8623f, 0.870f)]
[TrackClipType(typeof(MPBPlayableClip))]
[TrackBindingType(typeof(MassPropertyBlock))]
public class MPBPlayableTrack : TrackAsset
{
	public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
	{
		this.SetClipDisplayNames();

		// inputCount is forced to be the number of clips on the track.
		return ScriptPlayable<MPBPlayableMixerBehaviour>.Create(graph, inputCount);
	}

	public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
	{
		base.GatherProperties(director, driver);
	}
}
