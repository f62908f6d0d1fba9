/*
 * Chooses between a GPU-instanced and a regular shadow spawner, forwards each light call to the
 * chosen one, then raises a matching UnityEvent. GPUInstanceSelect.Select picks the component and
 * inverseSelect flips the choice. Awake disables the component picked with the opposite flag.
 * Character, colour, mode and reset calls all go through SelectComponent, which is resolved again
 * on every access.
 */
using Optimaize.GPU;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace StageTimeline.Light
{
    public sealed class ShadowGPUSelect : BaseLightShotControl, Optimaize.GPU.IGPUInstanceSelect<BaseShadowSpawner>, ILightResetControl
    {
        [SerializeField]
        EmoteCharacter[] testCharacters;

        [Header("Instance component")]
        [SerializeField]
        BaseShadowSpawner gpuShadow;
        [SerializeField]
        BaseShadowSpawner normalShadow;
        [SerializeField]
        bool inverseSelect;

        [Serializable]
        public class CharacterSetEvent : UnityEvent<EmoteCharacter[]> { }
        [Serializable]
        public struct Events
        {
            public CharacterSetEvent onCharacterSet;
            public SetColorEvent onSetColor;
            public SwitchLightEvent onSwitch;
            public UnityEvent onReset;
        }

        [SerializeField]
        Events events;

        public BaseShadowSpawner GPUComponent => gpuShadow;
        public BaseShadowSpawner NormalComponent => normalShadow;
        public BaseShadowSpawner SelectComponent => GPUInstanceSelect.Select(this, inverseSelect);

        private void Awake()
        {
            // Disables the counterpart of SelectComponent, so that component's Update and
            // LateUpdate no longer run.
            GPUInstanceSelect.Select(this, !inverseSelect).enabled = false;
        }

        System.Collections.IEnumerator Start()
        {
            // Editor test characters are applied only after the first frame has ended, and only
            // when the array is non-empty.
            yield return new WaitForEndOfFrame();
            if (testCharacters.Length != 0)
            {
                OnCharacterSet(testCharacters);
                SelectComponent.SetActiveShadow(true);
            }
        }

        public void OnCharacterSet(EmoteCharacter[] characters)
        {
            SelectComponent.OnCharacterSet(characters);
            // Shadows are switched on each time characters are set, before the listeners are told.
            SelectComponent.SetActiveShadow(true);
            events.onCharacterSet.Invoke(characters);
        }

        public override void OnSetColor(Color col, float duration)
        {
            SelectComponent.OnSetColor(col, duration);
            events.onSetColor.Invoke(col, duration);
        }

        public override void OnSwitchLightMode(StageLightMode mode, float duration)
        {
            SelectComponent.OnSwitchLightMode(mode, duration);
            events.onSwitch.Invoke(mode, duration);
        }

        public void ResetLight()
        {
            SelectComponent.ResetLight();
            events.onReset.Invoke();
        }
    }
}
