/*
 * Listener that takes a broadcast colour and reports its own start colour.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public interface IColorSwitchBoardcastListener
    {
        void ApplyColor(Color color);
        Color GetStartColor();
    }
}
