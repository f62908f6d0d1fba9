using AutoCoroutine;
using System;
using UnityEngine;

namespace StageTimeline.Light
{
    /// <summary>
    /// A light the stage switches and colours. TranslateUpdate passes ratios from 0 to 1 over the
    /// duration, replacing a fade already running here; a duration of zero applies 1 at once.
    /// </summary>
    public abstract class BaseLightShotControl : BaseLightControlElement, ILightControlListener
    {
        public abstract void OnSwitchLightMode(StageLightMode mode, float duration);

        public abstract void OnSetColor(Color col, float duration);

        protected void TranslateUpdate(float duration, Action<float> onRatio)
        {
            if (duration <= 0f)
            {
                SmoothFloat running = GetComponent<SmoothFloat>();
                if (running != null)
                {
                    running.Break();
                }
                onRatio(1f);
                return;
            }
            SmoothFloat.NewLerp(gameObject, duration, onRatio, removeDuplicate: true);
        }
    }
}
