/*
 * Timeline clip asset that creates an MPBPlayableBehaviour playable from its template weight. It
 * allows every clip capability and labels itself with that weight, for example "MPB Weight = 0.5".
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class MPBPlayableClip : PlayableAsset, ITimelineClipAsset, IClipDisplayName
{
	public MPBPlayableBehaviour template = new MPBPlayableBehaviour();

	public ClipCaps clipCaps
	{
		get { return ClipCaps.All; }
	}

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		var playable = ScriptPlayable<MPBPlayableBehaviour>.Create(graph, template);
		return playable;
	}

	public string GetDisplayName()
	{
		return "MPB Weight = " + template.weight;
	}
}
