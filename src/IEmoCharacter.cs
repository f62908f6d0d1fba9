/*
 * Actions a stage character performs, most reporting completion through an optional onDone
 * callback; BreakCallback takes no arguments.
 */
using System;
using Character.Animate;
public interface IEmoCharacter
{
    void SayHi(bool special, Action onDone = null);
    void Dance(string songName, Action onDone = null);
    void PlayMouth(MouthAnimateKey animateKey, float speed = 1f);
    void PlayAnim(string stateName, Action onDone = null);
    void BreakCallback();
}
