/*
 * Contract for setting an alpha value on the implementer.
 */
using PubObject.Light;
using UnityEngine;

namespace StageTimeline.Light
{
    public interface IColorAlphaChanger
    {
        void SetAlpha(float alpha);
    }
}
