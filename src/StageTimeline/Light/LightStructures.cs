/*
 * Serializable data and enums for selecting and driving stage lights: emissive levels per mode, a
 * reset event, named groups of shot and animate controls, and a filter that picks lights by
 * grouping or by environment and prop name lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace StageTimeline.Light
{
    [Serializable]
    public struct EmissiveIntensity
    {
        /// <summary>
        /// Range limits these levels to 0–10 only in the Inspector; scripts can still assign values
        /// outside it.
        /// </summary>
        [Range(0f, 10f)]
        public float normal;
        [Range(0f, 10f)]
        public float soft;
        [Range(0f, 10f)]
        public float dark;
    }

    [Serializable]
    public struct LightEvent
    {
        public UnityEvent doResetLight;
    }

    [Serializable]
    public struct LightGroup
    {
        public string groupName;
        public BaseLightShotControl[] shots;
        public BaseLightAnimateControl[] animates;
    }

    [Serializable]
    public struct LightTargetFilter
    {
        [Header("By Grouping")]
        public PickType solution;
        public StageLightType byType;
        [Header("By Matching")]
        public List<string> environmentNames;
        public List<string> propNames;
    }

    /// <summary>
    /// The values are 0, 1, 2 and 4, not consecutive, so code storing or comparing them as integers
    /// must use these exact numbers.
    /// </summary>
    public enum PickType
    {
        All = 0,
        AllOfType = 1,
        Match = 2,
        AllExceptMatch = 4,
    }

    public enum PlayStateEvent
    {
        Start,
        Stop,
        Reset,
    }

    /// <summary>
    /// EmissiveIntensity has fields for Normal, Soft and Dark only; Animate has no matching level.
    /// </summary>
    public enum StageLightMode
    {
        Normal,
        Soft,
        Dark,
        Animate,
    }

    public enum StageLightType
    {
        Environment,
        Prop,
    }
}
