/*
 * Serializable events that carry a colour or a light mode, each with a duration.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace StageTimeline.Light
{
    [Serializable]
    public class SetColorEvent : UnityEvent<Color, float> { }

    [Serializable]
    public class SwitchLightEvent : UnityEvent<StageLightMode, float> { }
}
