/*
 * Timeline track that holds light clips and binds to a BaseStageLightControl in the scene.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace StageTimeline.Light
{
    [TrackClipTypeAttribute(typeof(BaseLightClip))]
    [TrackBindingTypeAttribute(typeof(BaseStageLightControl))]
    public class StageLightTrack : TrackAsset
    {
    }
}
