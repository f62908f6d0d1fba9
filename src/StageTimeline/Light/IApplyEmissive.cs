using UnityEngine;
namespace StageTimeline.Light
{
    /// <summary>
    /// Scales emission for the implementer's own materials, or for the single Material passed as
    /// material.
    /// </summary>
    public interface IApplyEmissive
    {
        void ApplyEmissiveRatio(float ratio);
        void ApplyEmissionRatio(Material material, float ratio);
    }
}
