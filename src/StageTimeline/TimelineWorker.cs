using UnityEngine;
using UnityEngine.Playables;

namespace StageTimeline
{
    /// <summary>
    /// Holds the stage's PlayableDirector. Setting an asset gives it to the director and hands
    /// each of its output bindings to every ITimelineWorkerListener on this object and below.
    /// </summary>
    [RequireComponent(typeof(PlayableDirector))]
    public class TimelineWorker : MonoBehaviour
    {
        private PlayableDirector director;

        public PlayableDirector Director
        {
            get
            {
                if (director == null)
                {
                    director = GetComponent<PlayableDirector>();
                }
                return director;
            }
        }

        public PlayableAsset playableAsset
        {
            get { return Director.playableAsset; }
            set
            {
                Director.playableAsset = value;
                if (value == null)
                {
                    return;
                }
                ITimelineWorkerListener[] listeners = GetComponentsInChildren<ITimelineWorkerListener>(true);
                foreach (PlayableBinding binding in value.outputs)
                {
                    for (int i = 0; i < listeners.Length; i++)
                    {
                        listeners[i].OnApplyBindingRead(Director, binding);
                    }
                }
            }
        }
    }
}
