/*
 * Base Timeline clip asset for character animation tracks. Each clip creates a playable whose
 * behaviour targets the BaseStageCharacterAnimator on the owner GameObject, using the clip's
 * target selection and speed. A subclass adds its own setup through OnValidSetup, which runs only
 * once that animator has been found.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace StageTimeline.Character
{
    public abstract class BaseCharacterAnimateTrackClip : PlayableAsset
    {
        [Header("Target")]
        [Tooltip("All character use this animation")]
        public bool all = true;
        /// <summary>
        /// Character indices that are used when all is false. The same array reference is handed to
        /// the behaviour.
        /// </summary>
        public int[] selectIndex = new int[0];

        [Range(0, 5)]
        public float speed = 1;

        protected abstract void OnValidSetup(CharacterAnimateTrackBehaviour behaviour, BaseStageCharacterAnimator animator, GameObject owner);

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<CharacterAnimateTrackBehaviour>.Create(graph);

            var behaviour = playable.GetBehaviour();

            if (owner != null)
            {
                if (owner.GetComponent<BaseStageCharacterAnimator>() is BaseStageCharacterAnimator animator)
                {
                    // Initial runs before OnValidSetup, so subclass setup sees a behaviour that
                    // already holds the animator, the targets and the speed. If the owner has no
                    // animator, neither call runs and the playable is returned unconfigured.
                    behaviour.Initial(animator, selectIndex, all, speed);
                    OnValidSetup(behaviour, animator, owner);
                }
            }

            return playable;
        }
    }
}
