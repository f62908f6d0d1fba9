using UnityEngine;
namespace StageTimeline.Light
{
    /// <summary>
    /// Scales emission for the implementer's own materials, or for the single Material passed as
    /// matIndex.
    /// </summary>
    public interface IApplyEmissive
    {
        void ApplyEmissiveRatio(float ratio);
        void ApplyEmissionRatio(Material matIndex, float ratio);
    }
}
