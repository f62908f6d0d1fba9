/*
 * Base clip for stage light tracks. It creates a StageLightTrackBehaviour and, when the owner
 * GameObject carries a BaseStageLightControl, hands both to OnValidSetup so a subclass can
 * configure one light operation. The base OnValidSetup is empty, so a subclass that does not
 * override it yields a behaviour that does nothing.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace StageTimeline.Light
{
    public abstract class BaseLightClip : PlayableAsset, ITimelineClipAsset
    {
        public LightTargetFilter targetFilter = new LightTargetFilter { solution = PickType.AllOfType };

        /// <summary>
        /// No clip caps, so Timeline offers no blending, looping, speed or extrapolation for these
        /// clips.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.None;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<StageLightTrackBehaviour>.Create(graph);

            var behaviour = playable.GetBehaviour();

            if (owner != null)
            {
                // The control is looked up on the owner GameObject, not taken from the track's
                // binding.
                if (owner.GetComponent<BaseStageLightControl>() is BaseStageLightControl lightCon)
                {
                    OnValidSetup(behaviour, lightCon, owner);
                }
            }

            return playable;
        }
        protected virtual void OnValidSetup(StageLightTrackBehaviour behaviour, BaseStageLightControl area, GameObject owner) { }
    }
}
