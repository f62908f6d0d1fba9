/*
 * Light clip that starts, stops or resets a named animation on the lights picked by the target
 * filter. Which of these happens is chosen by playState when the clip begins playing.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public class BaseLightAnimateClip : BaseLightClip
    {
        [Tooltip("Some object may have multiple animation, leave it empty if there is only one")]
        public string animateKey = string.Empty;
        public PlayStateEvent playState;

        protected override void OnValidSetup(StageLightTrackBehaviour behaviour, BaseStageLightControl area, GameObject owner)
        {
            behaviour.SetAnimate(area, targetFilter, animateKey, playState);
            // Runs after the behaviour is configured. The base version is empty.
            base.OnValidSetup(behaviour, area, owner);
        }
    }
}
