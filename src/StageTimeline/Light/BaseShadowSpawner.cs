using UnityEngine;

namespace StageTimeline.Light
{
    /// <summary>
    /// Base for shadow sources that follow performers and raycast down onto contactLayer.
    /// </summary>
    public abstract class BaseShadowSpawner : BaseLightShotControl, ILightResetControl
    {
        [SerializeField]
        protected global::Character.CharacterShadowMode shadowMode;
        [SerializeField]
        protected LayerMask contactLayer;
        public abstract void OnCharacterSet(EmoteCharacter[] characters);

        public abstract void SetActiveShadow(bool isActive);

        public abstract void ResetLight();
        /// <summary>
        /// Editor defaults are foot shadows on the StandArea layer, stored as a mask.
        /// </summary>
        protected virtual void Reset()
        {
            shadowMode = global::Character.CharacterShadowMode.Foot;
            contactLayer = LayerMask.GetMask("StandArea");
        }
    }
}
