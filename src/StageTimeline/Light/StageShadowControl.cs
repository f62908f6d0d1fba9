/*
 * Shadow spawner that gives each character a pooled shadow through its CharacterShadow component.
 * It turns those shadows on in Normal mode and off in Dark mode; Soft and other modes leave them
 * as they are. With offline set, character setup, mode changes and resets are all skipped. Colour
 * changes and SetActiveShadow have no effect here.
 */
using ObjectPools;
using System;
using UnityEngine;

namespace StageTimeline.Light
{
    public class StageShadowControl : BaseShadowSpawner
    {
        [Header("Performance test")]
        [SerializeField]
        bool offline = false;

        public BasePoolPrefab prefab;
        public global::Character.CharacterShadowMode mode;
        public float worldLiftDistance = 5;
        public float shadowSize = 1;
        global::Character.CharacterShadow[] charShadow;

        public override void OnCharacterSet(EmoteCharacter[] character)
        {
            if (offline)
            {
                return;
            }
            // Every character must carry a CharacterShadow. The array is rebuilt on each call and
            // replaces the previous list. The inherited shadowMode is what is passed to
            // CreateShadow.
            charShadow = Array.ConvertAll(character, c =>
            {
                var shad = c.GetComponent<global::Character.CharacterShadow>();
                shad.CreateShadow(prefab, shadowMode, worldLiftDistance, shadowSize);
                return shad;
            });
        }

        public override void OnSetColor(Color col, float duration)
        {
            
        }

        public override void OnSwitchLightMode(StageLightMode mode, float duration)
        {
            if (offline)
            {
                return;
            }
            switch (mode)
            {
                case StageLightMode.Normal:
                    ForEveryShadow(cs => cs.SetActiveShadow(true));
                    break;
                case StageLightMode.Dark:
                    ForEveryShadow(cs => cs.SetActiveShadow(false));
                    break;
            }
        }

        /// <summary>
        /// Shared guard for mode and reset calls. Nothing happens while offline or before the first
        /// OnCharacterSet.
        /// </summary>
        private void ForEveryShadow(Action<global::Character.CharacterShadow> callback)
        {
            if (offline)
            {
                return;
            }
            if (charShadow == null)
            {
                return;
            }
            Array.ForEach(charShadow, callback);
        }

        /// <summary>
        /// Reset shows the shadows again, as Normal mode does.
        /// </summary>
        public override void ResetLight()
        {
            ForEveryShadow(cs => cs.SetActiveShadow(true));
        }

        public override void SetActiveShadow(bool isActive)
        {
        }
    }
}
