/*
 * Plays a keyed light animation, stops it and reports whether one is playing.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace StageTimeline.Light
{
    public interface ILightElementAnimator
    {
        bool IsPlaying { get; }
        void Play(string animateKey);
        void Stop();
    }
}
