/*
 * Listener notified of a colour change and its duration.
 */
using UnityEngine;

namespace StageTimeline.Light
{
    public interface ILightColorListener
    {
        void OnSetColor(Color col, float duration);
    }
}
