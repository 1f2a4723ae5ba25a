/*
 * Track for EventClips that labels each EventClip with its event name, or <<Empty>>, every time
 * its mixer is built, then returns the standard mixer.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace TimelineExtension
{
	[TrackColor(0.7294118f, 0.7568628f, 0.1686275f)]
	[TrackClipType(typeof(EventClip))]
	public class EventTrack : TrackAsset
	{
		public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
		{
			foreach (var clip in GetClips())
			{
				var eventClip = clip.asset as EventClip;
				if (eventClip == null)
				{
					continue;
				}

				clip.displayName = string.IsNullOrEmpty(eventClip.eventName) ? "<<Empty>>" : eventClip.eventName;
			}

			return base.CreateTrackMixer(graph, go, inputCount);
		}
	}
}
