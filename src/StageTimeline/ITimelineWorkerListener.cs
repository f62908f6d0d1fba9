/*
 * Callback handed a PlayableDirector together with one of its playable bindings.
 */
using UnityEngine.Playables;

namespace StageTimeline
{
    public interface ITimelineWorkerListener
    {
        void OnApplyBindingRead(PlayableDirector director ,PlayableBinding binding);
    }
}
