/*
 * Contract for writing an alpha value into a given material.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public interface IApplyAlphaAdaptor
    {
        void ApplyAlphaTo(Material mat,float alpha);
    }
}
