// Stand-in for UnityEngine.Playables.PlayableDirector (with PlayState and DirectorWrapMode): plays a playable asset's graph in game time.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public enum DirectorWrapMode
    {
        Hold,
        Loop,
        None
    }

    /// <summary>
    /// Builds the asset's graph (root, one mixer per track, one input per clip) and evaluates it each frame
    /// while playing: input weights 1 inside their clip and 0 outside, OnBehaviourPlay as an input starts,
    /// then ProcessFrame with the track's binding. At the end: Hold clamps, Loop wraps, None stops.
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        [Serializable]
        internal sealed class Binding
        {
            [SerializeField] internal Object m_Key;
            [SerializeField] internal Object m_Value;
        }

        [SerializeField] PlayableAsset m_PlayableAsset;
        [SerializeField] DirectorWrapMode m_WrapMode = DirectorWrapMode.Hold;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] List<Binding> m_Bindings = new List<Binding>();
        double m_Time;
        PlayState m_State = PlayState.Paused;
        PlayableGraph m_Graph;
        Playable m_Root;
        bool m_Fresh;

        public PlayState state { get { return m_State; } }

        public DirectorWrapMode extrapolationMode
        {
            get { return m_WrapMode; }
            internal set { m_WrapMode = value; }
        }

        /// <summary>A new asset drops the current graph; it is rebuilt on the next evaluation.</summary>
        public PlayableAsset playableAsset
        {
            get { return m_PlayableAsset; }
            set
            {
                if (ReferenceEquals(m_PlayableAsset, value))
                    return;
                DestroyGraph();
                m_PlayableAsset = value;
            }
        }

        /// <summary>Setting it does not evaluate: the next frame (or Evaluate) does.</summary>
        public double time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public double duration { get { return m_PlayableAsset != null ? m_PlayableAsset.duration : 0.0; } }

        internal bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        internal void SetGenericBinding(Object key, Object value)
        {
            TrackBindingTypeAttribute bindingType = key == null ? null
                : (TrackBindingTypeAttribute)Attribute.GetCustomAttribute(key.GetType(), typeof(TrackBindingTypeAttribute));
            if (bindingType != null && value != null && !bindingType.m_Type.IsInstanceOfType(value))
                throw new ArgumentException(key.GetType().Name + " binds a " + bindingType.m_Type.Name + ", not a " + value.GetType().Name);
            m_Bindings.RemoveAll(b => ReferenceEquals(b.m_Key, key));
            m_Bindings.Add(new Binding { m_Key = key, m_Value = value });
        }

        internal Object GetGenericBinding(Object key)
        {
            Binding found = m_Bindings.Find(b => ReferenceEquals(b.m_Key, key));
            return found != null && Object.IsAlive(found.m_Value) ? found.m_Value : null;
        }

        /// <summary>Starts playing from the current time; the first evaluation is in this frame's or the next frame's Update.</summary>
        public void Play()
        {
            if (m_PlayableAsset == null || m_State == PlayState.Playing)
                return;
            BuildGraph();
            m_State = PlayState.Playing;
            m_Fresh = true;
        }

        /// <summary>Stops the graph (OnGraphStop on every behaviour) and rewinds to 0.</summary>
        public void Stop()
        {
            m_State = PlayState.Paused;
            m_Time = 0.0;
            DestroyGraph();
        }

        /// <summary>Evaluates the graph at the current time without advancing it.</summary>
        public void Evaluate()
        {
            if (m_PlayableAsset == null)
                return;
            BuildGraph();
            EvaluateAt(m_Time, FrameData.EvaluationType.Evaluate);
        }

        void OnEnable()
        {
            if (m_PlayOnAwake && m_PlayableAsset != null)
                Play();
        }

        void OnDisable()
        {
            if (m_State == PlayState.Playing || m_Graph.IsValid())
                Stop();
        }

        void Update()
        {
            if (m_State != PlayState.Playing)
                return;
            if (m_PlayableAsset == null)
            {
                Stop();
                return;
            }
            BuildGraph();
            if (!m_Fresh)
                m_Time += Time.deltaTime;
            m_Fresh = false;
            double end = duration;
            bool finished = false;
            if (m_Time >= end)
            {
                switch (m_WrapMode)
                {
                    case DirectorWrapMode.Hold:
                        m_Time = end;
                        break;
                    case DirectorWrapMode.Loop:
                        m_Time = end > 0.0 ? m_Time % end : 0.0;
                        foreach (PlayableNode n in m_Graph.m_Data.m_Nodes)
                            if (n.m_Clip != null)
                                n.m_Active = false;
                        break;
                    default:
                        m_Time = end;
                        finished = true;
                        break;
                }
            }
            EvaluateAt(m_Time, FrameData.EvaluationType.Playback);
            if (finished && m_State == PlayState.Playing)
                Stop();
        }

        void BuildGraph()
        {
            if (m_Graph.IsValid())
                return;
            m_Graph = PlayableGraph.Create(this);
            PlayableGraph graph = m_Graph;
            Playable root = Playable.Null;
            Engine.Guard(() => root = m_PlayableAsset.CreatePlayable(graph, gameObject));
            m_Root = root;
        }

        void DestroyGraph()
        {
            PlayableGraph graph = m_Graph;
            m_Graph = default(PlayableGraph);
            m_Root = Playable.Null;
            graph.Destroy();
        }

        void EvaluateAt(double t, FrameData.EvaluationType type)
        {
            PlayableNode root = m_Root.m_Node;
            if (root == null)
                return;
            FrameData frame = new FrameData(type);
            root.m_Time = t;
            if (!root.m_Active)
            {
                root.m_Active = true;
                Call(root, b => b.OnBehaviourPlay(new Playable(root), frame));
            }
            Visit(root, frame, t >= duration, null);
        }

        /// <summary>Weights and times the node's inputs, plays the started ones, evaluates the active ones, then the node.</summary>
        void Visit(PlayableNode node, FrameData frame, bool atEnd, object playerData)
        {
            if (node.m_Track != null)
                playerData = GetGenericBinding(node.m_Track);
            double t = node.m_Time;
            for (int i = 0; i < node.m_Inputs.Count; i++)
            {
                PlayableNode input = node.m_Inputs[i];
                if (input == null)
                    continue;
                TimelineClip clip = input.m_Clip;
                if (clip != null)
                {
                    // The end is inside the last frame, so Hold keeps showing the clips that end with the timeline.
                    bool inside = t >= clip.start && (t < clip.end || (atEnd && t == clip.end));
                    node.m_Weights[i] = inside ? 1f : 0f;
                    input.m_Time = Math.Clamp(t - clip.start, 0.0, clip.duration);
                }
                else
                    input.m_Time = t;
                bool active = node.m_Weights[i] > 0f;
                if (active && !input.m_Active)
                {
                    input.m_Active = true;
                    Call(input, b => b.OnBehaviourPlay(new Playable(input), frame));
                }
                else if (!active)
                    input.m_Active = false;
                if (active)
                    Visit(input, frame, atEnd, playerData);
            }
            Call(node, b => b.ProcessFrame(new Playable(node), frame, playerData));
        }

        static void Call(PlayableNode node, Action<PlayableBehaviour> call)
        {
            if (node.m_Behaviour is PlayableBehaviour b)
                Engine.Guard(() => call(b));
        }
    }
}
