/*
 * Plays or stops a light animation by switching the Animator component and its isplaying bool
 * together. Play ignores the key and does nothing outside play mode or while the bool is already
 * set.
 */
using StageTimeline.Light;
using UnityEngine;

public class LightAnimator : BaseLightAnimateControl
{
    public const string IS_PLAYING_KEY = "isplaying";

    [SerializeField] Animator lightAnimator;

    public override bool IsPlaying => lightAnimator.GetBool(IS_PLAYING_KEY);

    [Tooltip("Stop play animation when other mode is called")]
    public bool stopOnElse = true;

    public override void Play(string animateKey)
    {
        if (!Application.isPlaying || IsPlaying) return;

        SetIsPlay(true);
    }

    void SetIsPlay(bool isPlay)
    {
        lightAnimator.enabled = isPlay;
        lightAnimator.SetBool(IS_PLAYING_KEY, isPlay);
    }

    public override void Stop()
    {
        SetIsPlay(false);
    }

    void Reset()
    {
        lightAnimator = GetComponent<Animator>();

        // Editor Reset takes an Animator on this object first and falls back to one in the
        // children.
        if (lightAnimator == null)
            lightAnimator = GetComponentInChildren<Animator>();
    }
}
