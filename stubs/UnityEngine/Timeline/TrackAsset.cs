// Stand-in for UnityEngine.Timeline.TrackAsset and GroupTrack: a track builds a mixer with one input per clip.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        internal readonly List<TimelineClip> m_Clips = new List<TimelineClip>();
        internal readonly List<TrackAsset> m_Children = new List<TrackAsset>();
        internal PlayableAsset m_Parent;

        /// <summary>The clips in start order.</summary>
        public IEnumerable<TimelineClip> GetClips() { return m_Clips; }

        /// <summary>The timeline, or the group track holding this track.</summary>
        public PlayableAsset parent { get { return m_Parent; } }

        public TimelineAsset timelineAsset
        {
            get
            {
                PlayableAsset p = m_Parent;
                while (p is TrackAsset track)
                    p = track.m_Parent;
                return p as TimelineAsset;
            }
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        /// <summary>
        /// Empty in this stub; Unity's default implementation gathers properties from each clip
        /// asset that implements IPropertyPreview.
        /// </summary>
        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
        }

        protected virtual Playable CreatePlayable(PlayableGraph graph, GameObject gameObject, TimelineClip clip)
        {
            PlayableAsset asset = clip.asset as PlayableAsset;
            return asset != null ? asset.CreatePlayable(graph, gameObject) : Playable.Null;
        }

        /// <summary>The track's mixer, its input i playing clip i.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            Playable mixer = CreateTrackMixer(graph, go, m_Clips.Count);
            if (mixer.m_Node == null)
                mixer = Playable.Create(graph, m_Clips.Count);
            mixer.m_Node.m_Track = this;
            for (int i = 0; i < m_Clips.Count; i++)
            {
                TimelineClip clip = m_Clips[i];
                Playable input = CreatePlayable(graph, go, clip);
                if (input.m_Node == null)
                    input = Playable.Create(graph);
                input.m_Node.m_Clip = clip;
                input.SetDuration(clip.duration);
                mixer.ConnectInput(i, input, 0f);
            }
            return mixer;
        }

        internal TimelineClip AddClip(double start, double duration, PlayableAsset asset)
        {
            TimelineClip clip = new TimelineClip(this) { asset = asset, start = start, duration = duration, displayName = asset != null ? asset.name : string.Empty };
            int index = m_Clips.FindLastIndex(c => c.start <= start) + 1;
            m_Clips.Insert(index, clip);
            return clip;
        }
    }

    /// <summary>Holds other tracks; plays nothing itself.</summary>
    public class GroupTrack : TrackAsset
    {
    }
}
