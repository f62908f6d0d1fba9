/*
 * Holds the serializable settings for a timed smooth change: an AnimationCurve and a duration in
 * spendTime. Inspector context-menu items swap the curve for preset shapes. The default curve
 * rises linearly from 0 to 1 over time 0 to 1.
 */
using System;
using UnityEngine;

namespace AutoCoroutine
{
    [Serializable]
    public abstract class BaseSmoothVariable
    {
        /// <summary>
        /// Each ContextMenuItem names one of the private methods below by string, so renaming a
        /// method breaks its menu entry.
        /// </summary>
        [ContextMenuItem("Zero to one", "ZeroToOneCurve")]
        [ContextMenuItem("One to zero", "OneToZeroCurve")]
        [ContextMenuItem("Swing", "SwingCurve")]
        public AnimationCurve curve = new AnimationCurve(
                new Keyframe[]
                {
                    new Keyframe(0f,0f),
                    new Keyframe(1f,1f),
        });

        public float spendTime = 1f;


        protected BaseSmoothVariable() { }

        protected BaseSmoothVariable(float spendTime, AnimationCurve curve)
        {
            this.spendTime = spendTime;
            this.curve = curve;
        }

        private void ZeroToOneCurve()
        {
            curve = new AnimationCurve(
                new Keyframe[]
                {
                    new Keyframe(0f,0f),
                    new Keyframe(1f,1f),
                });
        }

        private void OneToZeroCurve()
        {
            curve = new AnimationCurve(
                new Keyframe[]
                {
                    new Keyframe(0f,1f),
                    new Keyframe(1f,0f),
                });
        }

        /// <summary>
        /// Rises to 1 by a quarter of the time, holds until halfway, then falls back to 0 at time
        /// 1.
        /// </summary>
        private void SwingCurve()
        {
            curve = new AnimationCurve(
                new Keyframe[]
                {
                    new Keyframe(0f,0f),
                    new Keyframe(0.25f,1f),
                    new Keyframe(0.50f,1f),
                    new Keyframe(1f,0f)
                });
        }
    }
}
