using StageTimeline.Light;
using UnityEngine;

namespace Timeline
{
    /// <summary>
    /// A component that takes the colour a switch broadcasts.
    /// </summary>
    public abstract class BaseColorSwitchBoardcastListener : MonoBehaviour, IColorSwitchBoardcastListener
    {
        public abstract void ApplyColor(Color color);

        public abstract Color GetStartColor();
    }
}
