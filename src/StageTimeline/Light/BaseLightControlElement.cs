using UnityEngine;

namespace StageTimeline.Light
{
    /// <summary>
    /// Common base of the components a light group controls.
    /// </summary>
    public abstract class BaseLightControlElement : MonoBehaviour
    {
    }
}
