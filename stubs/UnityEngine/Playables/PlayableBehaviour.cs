// Stand-in for UnityEngine.Playables' behaviour side: IPlayableBehaviour, PlayableBehaviour and FrameData.
using System;

namespace UnityEngine.Playables
{
    public interface IPlayableBehaviour
    {
    }

    /// <summary>Game code attached to a playable; the director calls it while evaluating its graph.</summary>
    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        /// <summary>Called when the graph stops (Stop, the end of a None timeline, a new asset, the director disabled).</summary>
        public virtual void OnGraphStop(Playable playable) { }

        /// <summary>Called when the playable starts playing: the first evaluation where its input weight is above 0.</summary>
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }

        /// <summary>Called each evaluation; playerData is the object bound to the track.</summary>
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }

        object ICloneable.Clone() { return MemberwiseClone(); }
    }

    public struct FrameData
    {
        public enum EvaluationType
        {
            Evaluate,
            Playback
        }

        internal EvaluationType m_EvaluationType;

        internal FrameData(EvaluationType type) { m_EvaluationType = type; }

        /// <summary>Playback while the director plays, Evaluate for PlayableDirector.Evaluate().</summary>
        public EvaluationType evaluationType { get { return m_EvaluationType; } }
    }
}
