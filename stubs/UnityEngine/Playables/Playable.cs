// Stand-in for UnityEngine.Playables' graph handles: Playable, ScriptPlayable<T>, PlayableGraph and their extensions.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    /// <summary>
    /// Handles are structs over a shared PlayableNode, so every copy of a Playable or
    /// ScriptPlayable&lt;T&gt; sees the same inputs, weights, time and duration. The extension
    /// methods reach that node through IPlayable.node and give 0, 0.0 or Playable.Null for a
    /// default handle or an input index out of range. A node made in a valid graph joins its node
    /// list, and Destroy calls OnGraphStop on the PlayableBehaviour nodes in that order before
    /// emptying it.
    /// </summary>
    public interface IPlayable
    {
        internal PlayableNode node { get; }
    }

    /// <summary>A node of a graph: inputs with weights, local time, duration and an optional behaviour.</summary>
    internal sealed class PlayableNode
    {
        internal readonly PlayableGraph.Data m_Graph;
        internal readonly IPlayableBehaviour m_Behaviour;
        internal readonly List<PlayableNode> m_Inputs = new List<PlayableNode>();
        internal readonly List<float> m_Weights = new List<float>();
        internal double m_Time;
        internal double m_Duration = double.MaxValue;
        /// <summary>Set while the node is playing (its weight is above 0): OnBehaviourPlay ran for it.</summary>
        internal bool m_Active;
        /// <summary>The track whose mixer this is; the director passes that track's binding as player data.</summary>
        internal TrackAsset m_Track;
        /// <summary>The clip this input plays; the director weights and times it from the clip's range.</summary>
        internal TimelineClip m_Clip;

        internal PlayableNode(PlayableGraph graph, IPlayableBehaviour behaviour, int inputCount)
        {
            m_Graph = graph.m_Data;
            m_Behaviour = behaviour;
            for (int i = 0; i < inputCount; i++)
            {
                m_Inputs.Add(null);
                m_Weights.Add(0f);
            }
            m_Graph?.m_Nodes.Add(this);
        }
    }

    public struct Playable : IPlayable
    {
        internal readonly PlayableNode m_Node;

        internal Playable(PlayableNode node) { m_Node = node; }

        internal static Playable Null { get { return default(Playable); } }

        PlayableNode IPlayable.node { get { return m_Node; } }

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return new Playable(new PlayableNode(graph, null, inputCount));
        }
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        readonly PlayableNode m_Node;

        ScriptPlayable(PlayableNode node) { m_Node = node; }

        PlayableNode IPlayable.node { get { return m_Node; } }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T>(new PlayableNode(graph, new T(), inputCount));
        }

        /// <summary>The behaviour is a shallow copy of the template (a new T when there is none).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template == null ? new T() : template is ICloneable c ? (T)c.Clone() : template;
            return new ScriptPlayable<T>(new PlayableNode(graph, behaviour, inputCount));
        }

        public T GetBehaviour() { return m_Node?.m_Behaviour as T; }

        public static implicit operator Playable(ScriptPlayable<T> playable) { return new Playable(playable.m_Node); }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (!(playable.m_Node?.m_Behaviour is T))
                throw new InvalidCastException("Incompatible handle: the playable is not a ScriptPlayable<" + typeof(T).Name + ">");
            return new ScriptPlayable<T>(playable.m_Node);
        }
    }

    public struct PlayableGraph
    {
        internal sealed class Data
        {
            internal object m_Resolver;
            internal readonly List<PlayableNode> m_Nodes = new List<PlayableNode>();
        }

        internal readonly Data m_Data;

        internal PlayableGraph(Data data) { m_Data = data; }

        internal static PlayableGraph Create(object resolver) { return new PlayableGraph(new Data { m_Resolver = resolver }); }

        internal bool IsValid() { return m_Data != null; }

        /// <summary>The director playing the graph.</summary>
        public object GetResolver() { return m_Data?.m_Resolver; }

        /// <summary>Stops the graph: OnGraphStop on every behaviour, in creation order.</summary>
        internal void Destroy()
        {
            if (m_Data == null)
                return;
            foreach (PlayableNode node in m_Data.m_Nodes.ToArray())
            {
                if (node.m_Behaviour is PlayableBehaviour b)
                    Engine.Guard(() => b.OnGraphStop(new Playable(node)));
            }
            m_Data.m_Nodes.Clear();
        }
    }

    public static class PlayableExtensions
    {
        public static Playable GetInput<U>(this U playable, int inputIndex) where U : struct, IPlayable
        {
            PlayableNode n = playable.node;
            return n != null && inputIndex >= 0 && inputIndex < n.m_Inputs.Count ? new Playable(n.m_Inputs[inputIndex]) : Playable.Null;
        }

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable
        {
            return playable.node?.m_Inputs.Count ?? 0;
        }

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable
        {
            PlayableNode n = playable.node;
            return n != null && inputIndex >= 0 && inputIndex < n.m_Weights.Count ? n.m_Weights[inputIndex] : 0f;
        }

        public static double GetTime<U>(this U playable) where U : struct, IPlayable
        {
            return playable.node?.m_Time ?? 0.0;
        }

        public static double GetDuration<U>(this U playable) where U : struct, IPlayable
        {
            return playable.node?.m_Duration ?? 0.0;
        }

        public static PlayableGraph GetGraph<U>(this U playable) where U : struct, IPlayable
        {
            return new PlayableGraph(playable.node?.m_Graph);
        }

        internal static void SetDuration<U>(this U playable, double duration) where U : struct, IPlayable
        {
            if (playable.node != null)
                playable.node.m_Duration = duration;
        }

        /// <summary>Connects source to input slot index (appended when index is -1 or past the end).</summary>
        internal static void ConnectInput<U, V>(this U playable, int index, V source, float weight)
            where U : struct, IPlayable where V : struct, IPlayable
        {
            PlayableNode n = playable.node;
            if (index < 0 || index >= n.m_Inputs.Count)
            {
                n.m_Inputs.Add(source.node);
                n.m_Weights.Add(weight);
                return;
            }
            n.m_Inputs[index] = source.node;
            n.m_Weights[index] = weight;
        }
    }
}
