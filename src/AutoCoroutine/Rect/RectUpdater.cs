/*
 * Contract for applying a ratio-driven update to a RectTransform.
 */
using UnityEngine;

namespace AutoCoroutine.Rect
{
    public interface RectUpdater
    {
        void UpdateRect(RectTransform rect, float ratio);
    }
}
