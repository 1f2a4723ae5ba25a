// Stand-in for UnityEngine.Timeline.TimelineAsset: tracks of clips, compiled into a graph for a director.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        internal readonly List<TrackAsset> m_Tracks = new List<TrackAsset>();

        /// <summary>The end of the last clip on any track.</summary>
        public override double duration
        {
            get
            {
                double end = 0.0;
                foreach (TrackAsset track in GetAllTracks())
                    foreach (TimelineClip clip in track.m_Clips)
                        end = Math.Max(end, clip.end);
                return end;
            }
        }

        /// <summary>The root playable: one input (weight 1) per track mixer; group tracks only hold tracks.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            Playable root = Playable.Create(graph);
            foreach (TrackAsset track in GetAllTracks())
            {
                if (!(track is GroupTrack))
                    root.ConnectInput(-1, track.CreatePlayable(graph, owner), 1f);
            }
            root.SetDuration(duration);
            return root;
        }

        /// <summary>Every track, those inside group tracks included, depth first.</summary>
        internal IEnumerable<TrackAsset> GetAllTracks()
        {
            Stack<TrackAsset> pending = new Stack<TrackAsset>();
            for (int i = m_Tracks.Count - 1; i >= 0; i--)
                pending.Push(m_Tracks[i]);
            while (pending.Count > 0)
            {
                TrackAsset track = pending.Pop();
                yield return track;
                for (int i = track.m_Children.Count - 1; i >= 0; i--)
                    pending.Push(track.m_Children[i]);
            }
        }

        /// <summary>Adds a track at the top level, or inside a group track.</summary>
        internal T CreateTrack<T>(GroupTrack parent = null, string name = null) where T : TrackAsset, new()
        {
            T track = new T();
            track.name = name ?? typeof(T).Name;
            track.m_Parent = parent != null ? (PlayableAsset)parent : this;
            (parent != null ? parent.m_Children : m_Tracks).Add(track);
            return track;
        }
    }
}
