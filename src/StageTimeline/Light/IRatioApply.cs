/*
 * Applies a ratio to the element at a given index.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public interface IRatioApply
    {
        void ApplyRatio(int index, float ratio);
    }

}
