/*
 * Timeline clip, with an asset duration of two seconds, that fires a named UnityEvent from the
 * EventTable on its owner. A blank name, a missing table or an unknown key yields an empty
 * playable that does nothing.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;

namespace TimelineExtension
{
	[System.Serializable]
	public class EventClip : PlayableAsset
	{
		public string eventName = string.Empty;
		public override double duration
		{
			get { return 2; }
		}

		public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
		{
			if (string.IsNullOrEmpty(eventName))
			{
				return Playable.Create(graph, 0);
			}

			var table = go.GetComponent<EventTable>();
			if (table == null)
			{
				return Playable.Create(graph, 0);
			}

			var evt = table.GetEvent(eventName, false);
			if (evt == null)
			{
				return Playable.Create(graph, 0);
			}

			return UnityEventPlayable.Create(graph, evt);
		}
	}
}
