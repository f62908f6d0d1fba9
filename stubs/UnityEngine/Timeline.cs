// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: assets that hold a duration.
namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration { get { return 0; } }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : UnityEngine.Playables.PlayableAsset
    {
        public double fixedDuration;
        public override double duration { get { return fixedDuration; } }
    }
}
