// Stand-in for UnityEngine.Playables.PlayableAsset: an asset that builds the playables a director plays.
namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        /// <summary>owner is the GameObject of the director that plays the asset.</summary>
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        /// <summary>Infinite unless the asset knows its length.</summary>
        public virtual double duration { get { return double.PositiveInfinity; } }
    }
}
