/*
 * Light clip that fades the filtered lights to a colour over translateDuration when the clip
 * starts playing. It configures only the behaviour's colour operation.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace StageTimeline.Light
{
    public class StageColorLightClip : BaseLightClip
    {
        public Color color;
        public float translateDuration;

        protected override void OnValidSetup(StageLightTrackBehaviour behaviour, BaseStageLightControl area, GameObject owner)
        {
            behaviour.SetColor(area, targetFilter, color, translateDuration);
        }
    }
}
