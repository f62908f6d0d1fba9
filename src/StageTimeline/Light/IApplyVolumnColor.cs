/*
 * Contract for applying a colour to a given Unity light.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public interface IApplyVolumnColor
    {
        void ApplyColor(UnityEngine.Light light, Color col);
    }
}
