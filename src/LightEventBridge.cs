/*
 * Forwards light control calls to UnityEvents set in the inspector. A mode switch always raises
 * onAnyModeSwitch first and then the event for Normal, Soft or Dark; any other mode raises only
 * the catch-all event. A color change raises onSetColor with the color and duration.
 */
using StageTimeline.Light;
using System;
using UnityEngine;
using UnityEngine.Events;

public sealed class LightEventBridge : BaseLightControlElement
{
    [Serializable] public class OnModeEvent : UnityEvent<StageLightMode, float> { }

    [Serializable] public class OnLightEvent : UnityEvent<float> { }

    [Serializable] public class OnSetColorEvent : UnityEvent<Color, float> { }

    public Events events;

    public void OnSwitchLightMode(StageLightMode mode, float duration)
    {
        events.onAnyModeSwitch.Invoke(mode, duration);

        switch (mode)
        {
            case StageLightMode.Normal:
                events.onNormal.Invoke(duration);
                break;
            case StageLightMode.Soft:
                events.onSoft.Invoke(duration);
                break;
            case StageLightMode.Dark:
                events.onDark.Invoke(duration);
                break;
        }
    }

    public void OnSetColor(Color col, float duration)
    {
        events.onSetColor.Invoke(col, duration);
    }

    /// <summary>
    /// Grouping the events in one serializable struct shows them together under the single events
    /// field in the inspector.
    /// </summary>
    [Serializable]
    public struct Events
    {
        public OnModeEvent onAnyModeSwitch;
        public OnLightEvent onNormal;
        public OnLightEvent onSoft;
        public OnLightEvent onDark;
        public OnSetColorEvent onSetColor;
    }
}
