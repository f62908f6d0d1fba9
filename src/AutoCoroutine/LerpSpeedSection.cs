/*
 * Declares two contracts: ISmooth, a coroutine-driven smoothing player set up by curve, speed,
 * time, timer and finish callback, and ISectionPlayer<T>, which reads a value, sets a target,
 * checks arrival and steps the value by an output speed.
 */
using System.Collections;
using UnityEngine;
using PubObject;
namespace AutoCoroutine
{
    public interface ISmooth
    {
        IEnumerator PlaySmooth();
        void StopSmooth();
        void SetCurve(AnimationCurve curve);
        void SetSpeed(float speed);
        void SetTime(float time);
        void UpdateTimer(float timer);
        void SetOnFinish(System.Action onFinish);
    }
}
namespace AutoCoroutine.Section
{
    public interface ISectionPlayer<T>
    {
        T GetValue();
        void SetTarget(T target);
        bool IsReachPoint(T target);
        void Stop();
        void UpdateValue(float outputSpeed);
    }
}
