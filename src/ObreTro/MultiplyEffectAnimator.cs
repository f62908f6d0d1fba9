/*
 * Color-broadcast listener that forwards colors to the single MultiplyImageEffect on the main
 * camera. When createIfNotExist is set, the effect is created on demand. A static count of started
 * animators decides the effect's lifetime: each Start increments the count, and each OnDestroy of
 * a started animator decrements it. When the count reaches zero, the shared effect is destroyed.
 * GetStartColor reports the effect's current tint, or baseColor when no effect is available.
 */
using UnityEngine;
using PubObject.Light;
using PubObject.Structure;
using StageTimeline.Light;
using Timeline;

namespace ObreTro
{
    public class MultiplyEffectAnimator : BaseColorSwitchBoardcastListener
    {
        public Material material;
        public Color baseColor = Color.white;
        [Range(0, 1)]
        public float colorRatio = 0.4F;
        public bool createIfNotExist = true;
        public bool realtimeColorRatio = true;

        /// <summary>
        /// Shared by every animator. counted makes sure an animator destroyed before its Start
        /// never decrements the count.
        /// </summary>
        static int activeAnimatorCount;
        bool counted;


        void Start()
        {
            activeAnimatorCount++;
            counted = true;
            if (createIfNotExist)
                MultiplyImageEffect.CreateOrGetInstance(material, baseColor, colorRatio);
        }

        /// <summary>
        /// Returns whether an effect can be used. Instance first tries to find the component on
        /// Camera.main before a new one is created.
        /// </summary>
        bool TryProcess()
        {
            if (MultiplyImageEffect.Instance == null)
            {
                if (createIfNotExist)
                {
                    MultiplyImageEffect.CreateOrGetInstance(material, baseColor, colorRatio);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public override void ApplyColor(Color color)
        {
            if (TryProcess())
            {
                // With realtimeColorRatio this animator's current colorRatio is passed on each
                // call; otherwise the ratio stored on the effect is used.
                if (realtimeColorRatio)
                {
                    MultiplyImageEffect.Instance.ApplyColor(color, colorRatio);
                }
                else
                {
                    MultiplyImageEffect.Instance.ApplyColor(color);
                }
            }
        }

        public override Color GetStartColor()
        {
            if (TryProcess())
            {
                return MultiplyImageEffect.Instance.MatColor;
            }
            else
            {
                // Falls back to this animator's baseColor when there is no effect and none may be
                // created.
                return baseColor;
            }
        }

        void OnDestroy()
        {
            // Destroys the shared effect once the last animator using it is gone.
            if (counted && --activeAnimatorCount == 0)
                MultiplyImageEffect.DestroyInstance();
        }

    }

}
