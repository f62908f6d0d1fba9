/*
 * Abstract base that marks a component as a light reset target. Subclasses supply ResetLight.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public abstract class BaseLightResetControl : MonoBehaviour, ILightResetControl
    {
        public abstract void ResetLight();
    }
}
