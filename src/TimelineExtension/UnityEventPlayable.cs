/*
 * Playable behaviour that invokes its stored UnityEvent when its clip starts playing, but only
 * during normal playback, so evaluating or scrubbing the timeline does not fire it. Create builds
 * the playable and stores the event in it.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.Serialization;
using UnityEngine.Events;

namespace TimelineExtension
{
	internal class UnityEventPlayable : PlayableBehaviour
	{
		private UnityEvent unityEvent;

		public void Initialize(UnityEvent aUnityEvent)
		{
			unityEvent = aUnityEvent;
		}

		public void OnTrigger()
		{
			if (unityEvent != null)
			{
				unityEvent.Invoke();
			}
		}

		public override void OnBehaviourPlay(Playable playable, FrameData info)
		{
			if (info.evaluationType== FrameData.EvaluationType.Playback)
			{
				OnTrigger();
			}
		}

		public static Playable Create(PlayableGraph graph, UnityEvent aUnityEvent)
		{
			var playable = ScriptPlayable<UnityEventPlayable>.Create(graph);
			playable.GetBehaviour().Initialize(aUnityEvent);
			return playable;
		}
	}
}
