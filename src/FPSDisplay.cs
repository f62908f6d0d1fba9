/*
 * Each frame it smooths the unscaled frame time, formats it as milliseconds and frames per second,
 * and raises two events: one with the text and one with a color blended from lowColor toward
 * acceptColor by the current rate.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class FPSDisplay : MonoBehaviour
{
    public Color lowColor = Color.red;
    public Color acceptColor = Color.green;
    public float acceptableFrameRate = 60;

    private float deltaTime;

    [Header("Event")]
    public UpdateFrameRate onFramerateUpdate;
    public UpdateFrameColor onColorupdate;
    [Serializable]
    public class UpdateFrameRate : UnityEvent<string>
    {

    }
    [Serializable]
    public class UpdateFrameColor : UnityEvent<Color>
    {

    }
    void Update()
    {
        // Moves the average 10% toward the latest frame time: from 0.020 s with a 0.030 s frame it
        // becomes 0.021 s. Time scale does not affect it.
        this.deltaTime += (UnityEngine.Time.unscaledDeltaTime - this.deltaTime) * 0.1f;
        float ms = this.deltaTime * 1000.0f;
        float fps = 1.0f / this.deltaTime;
        // At 30 fps with acceptableFrameRate 60, t is 0.5, giving the halfway color; Lerp clamps t
        // to 1.
        Color frameRateColor = Color.Lerp(this.lowColor, this.acceptColor, Mathf.Min(60, fps) / this.acceptableFrameRate);

        // A 0.0167 s average yields "16.7 ms (60 fps)".
        this.onFramerateUpdate.Invoke(string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps));
        this.onColorupdate.Invoke(frameRateColor);
    }
}
