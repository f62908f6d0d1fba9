namespace StageTimeline.Light
{
    /// <summary>
    /// A light that plays animations by key.
    /// </summary>
    public abstract class BaseLightAnimateControl : BaseLightControlElement, ILightElementAnimator
    {
        public abstract bool IsPlaying { get; }

        public abstract void Play(string animateKey);

        public abstract void Stop();
    }
}
