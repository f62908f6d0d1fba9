/*
 * Receives the characters on stage and forwards mouth animation requests to them. It binds itself
 * to any timeline track whose output type it matches. It keeps the character array it was last
 * given, or the editor test array until then.
 */
using Character.Animate;
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace StageTimeline.Character
{
    public class BaseStageCharacterAnimator : MonoBehaviour, ITimelineWorkerListener
    {
        [SerializeField]
        [Tooltip("Character will be set at runtime, set this variable in editor for testing only")]
        EmoteCharacter[] characters = new EmoteCharacter[0];

        /// <summary>
        /// Binds the track to this component only when the track declares an output type that
        /// accepts it. Tracks with no output type, or with another one, are left unbound.
        /// </summary>
        public void OnApplyBindingRead(PlayableDirector director, PlayableBinding binding)
        {
            if (binding.outputTargetType != null && binding.outputTargetType.IsInstanceOfType(this))
            {
                director.SetGenericBinding(binding.sourceObject, this);
            }
        }

        public void OnCharacterSet(EmoteCharacter[] characters)
        {
            this.characters = characters;
        }

        public void PlayMouth(int[] targets, MouthAnimateKey key, float speed = 1, bool isAll = false)
        {
            // With isAll set, the targets array is ignored and every character plays.
            if (isAll)
            {
                Array.ForEach(characters, c => c.PlayMouth(key, speed));
                return;
            }
            // Example: with 3 characters and targets {0, 4}, character 0 plays and 4 is skipped by
            // the length check.
            for (int i = 0; i < targets.Length; i++)
            {
                var target = targets[i];
                if (target < characters.Length)
                    characters[target].PlayMouth(key, speed);
            }
        }
    }
}
