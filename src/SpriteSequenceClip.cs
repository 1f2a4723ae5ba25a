/*
 * Timeline clip asset that creates a SpriteSequenceBehaviour playable from its template. It allows
 * only extrapolation and clip-in, so it has no blending or speed changes.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class SpriteSequenceClip : PlayableAsset, ITimelineClipAsset
{
	public SpriteSequenceBehaviour template = new SpriteSequenceBehaviour();

	public ClipCaps clipCaps
	{
		get { return (ClipCaps.Extrapolation | ClipCaps.ClipIn); }
	}

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		var playable = ScriptPlayable<SpriteSequenceBehaviour>.Create(graph, template);
		return playable;
	}
}
