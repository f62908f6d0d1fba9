/*
 * Defines a Timeline track bound to a BaseStageCharacterAnimator that accepts
 * BaseCharacterAnimateTrackClip clips, plus the behaviour that fires a mouth animation when its
 * clip starts playing. Initial stores the animator, target indexes, all-flag and speed;
 * SetPlayMouth picks the mouth key and arms the Mouth state; OnBehaviourPlay then forwards all of
 * them to PlayMouth.
 */
using Character.Animate;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
namespace StageTimeline.Character
{
    [TrackClipType(typeof(BaseCharacterAnimateTrackClip))]
    [TrackBindingType(typeof(BaseStageCharacterAnimator))]
    public class CharacterAnimateTrack : TrackAsset
    {
    }
    public class CharacterAnimateTrackBehaviour : PlayableBehaviour
    {
        private enum PlayState
        {
            None,
            Mouth
        }
        private float speed = 1f;
        private BaseStageCharacterAnimator animators;
        private int[] targets;
        private bool isAll;
        /// <summary>
        /// Starts as None, so unless SetPlayMouth is called the behaviour plays nothing on start.
        /// </summary>
        private PlayState state;
        private MouthAnimateKey mouthKey;
        /// <summary>
        /// Must be called before playback; without an animator OnBehaviourPlay returns early and no
        /// animation plays.
        /// </summary>
        public void Initial(BaseStageCharacterAnimator charAnimator, int[] targets, bool isAll, float speed)
        {
            this.animators = charAnimator;
            this.targets = targets;
            this.isAll = isAll;
            this.speed = speed;
        }
        public void SetPlayMouth(MouthAnimateKey key)
        {
            mouthKey = key;
            state = PlayState.Mouth;
        }
        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            if (animators == null)
                return;
            switch (state)
            {
                case PlayState.Mouth:
                    // Passes the stored targets and isAll flag unchanged; the animator decides how
                    // they pick characters.
                    animators.PlayMouth(targets, mouthKey, speed, isAll);
                    break;
            }
            base.OnBehaviourPlay(playable, info);
        }
    }
}
