/*
 * Light clip that switches the filtered lights to a stage light mode, taking translateDuration to
 * move from the current mode. The switch is applied when the clip starts playing.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace StageTimeline.Light
{
    public class StageLightClip : BaseLightClip
    {
        [Header("Light Property")]
        public StageLightMode mode;
        [Tooltip("Time use to translate from current mode to this mode")]
        public float translateDuration;

        protected override void OnValidSetup(StageLightTrackBehaviour behaviour, BaseStageLightControl area, GameObject owner)
        {
            behaviour.SetSwitching(area, targetFilter, mode, translateDuration);
        }
    }
}
