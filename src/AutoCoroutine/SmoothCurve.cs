/*
 * Provides two shared linear curves over time 0 to 1: forward goes from 0 to 1 and backward from 1
 * to 0.
 */
using UnityEngine;

namespace AutoCoroutine
{
    public class SmoothCurve
    {
        public static readonly AnimationCurve forward = new AnimationCurve( new Keyframe[] {
            new Keyframe(0f,0f), new Keyframe(1f,1f) });

        public static readonly AnimationCurve backward = new AnimationCurve(new Keyframe[]
        {
        new Keyframe(0f,1f), new Keyframe(1f,0f) });
    }
}
