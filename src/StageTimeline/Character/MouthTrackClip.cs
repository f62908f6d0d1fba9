/*
 * A timeline clip whose setup step passes its chosen mouth animation key to the character animate
 * behaviour.
 */
using Character.Animate;
using UnityEngine;

namespace StageTimeline.Character
{
    public class MouthTrackClip : BaseCharacterAnimateTrackClip
    {
        [Header("Mouth")]
        public MouthAnimateKey mouthKey;
        protected override void OnValidSetup(CharacterAnimateTrackBehaviour behaviour, BaseStageCharacterAnimator animator, GameObject owner)
        {
            behaviour.SetPlayMouth(mouthKey);
        }
    }
}
