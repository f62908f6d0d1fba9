/*
 * Controls one Light for stage lighting modes. A mode switch fades the intensity from its current
 * value to that mode's idle value. A color request tints the light from baseColor toward the
 * requested color by setColorMultiplier, either smoothly or at once. ResetLight restores
 * baseColor, and the context menu entries set each idle intensity directly in the editor.
 */
using AutoCoroutine;
using StageTimeline.Light;
using UnityEngine;

public class LightVolumeControl : BaseLightShotControl, ILightResetControl, IApplyVolumnColor
{
    [System.Serializable]
    public struct IdleIntensity
    {
        public float normal;
        public float soft;
        public float dark;
    }

    public Light targetLight;
    public IdleIntensity idleIntensity = new IdleIntensity { normal = 1, soft = 0.5f, dark = 0.2f };

    public Color baseColor = Color.white; // base color for reset color

    [Range(0, 1)]
    public float setColorMultiplier = 0.2f; //the volume of multiply the color.

    public float Intensity
    {
        get { return targetLight.intensity; }
        set { targetLight.intensity = value; }
    }

    public bool ignoreSetColor = false;

    public bool keepAlphaOnReset = false;

    public override void OnSwitchLightMode(StageLightMode mode, float duration)
    {
        // The start value is captured once, so each fade runs from the intensity at the moment of
        // the call, even if an earlier fade was midway.
        float start = Intensity;
        switch (mode)
        {
            case StageLightMode.Normal:
                TranslateUpdate(duration, (ratio) =>
                {
                    Intensity = Mathf.Lerp(start, idleIntensity.normal, ratio);
                });
                break;
            case StageLightMode.Dark:
                TranslateUpdate(duration, (ratio) =>
                {
                    Intensity = Mathf.Lerp(start, idleIntensity.dark, ratio);
                });
                break;
            case StageLightMode.Soft:
                TranslateUpdate(duration, (ratio) =>
                {
                    Intensity = Mathf.Lerp(start, idleIntensity.soft, ratio);
                });
                break;
        }
    }

    public override void OnSetColor(Color col, float duration)
    {
        if (ignoreSetColor) return;

        // A duration of zero or more fades the color; a negative duration applies the tint at
        // once.
        if (duration >= 0)
        {
            var start = targetLight.color;
            var target = GetTargetColor(col);

            SmoothFloat.NewLerp(targetLight.gameObject, duration, (ratio) =>
            {
                targetLight.color = Color.Lerp(start, target, ratio);
            }, removeDuplicate: true);
        }
        else
        {
            targetLight.color = GetTargetColor(col);
        }
    }

    private Color GetTargetColor(Color col)
    {
        // For example, with a white base, a red request (1,0,0) and a multiplier of 0.2, the
        // result is (1, 0.8, 0.8), so the base color dominates unless the multiplier is high.
        return Color.Lerp(baseColor, col, setColorMultiplier);
    }

    [ContextMenu("Set Normal")]
    void SetNormal()
    {
        if (targetLight == null)
        {
            Debug.Log("target light is null.");
            return;
        }
        Intensity = idleIntensity.normal;
    }

    [ContextMenu("Set Soft")]
    void SetSoft()
    {
        if (targetLight == null)
        {
            Debug.Log("target light is null.");
            return;
        }
        Intensity = idleIntensity.soft;
    }

    [ContextMenu("Set Dark")]
    void SetDark()
    {
        if (targetLight == null)
        {
            Debug.Log("target light is null.");
            return;
        }
        Intensity = idleIntensity.dark;
    }

    /// <summary>
    /// Editor Reset copies the light's current color and intensity as the baseline; for example,
    /// intensity 2 gives normal 2, soft 1 and a fixed dark value of 0.1.
    /// </summary>
    void Reset()
    {
        targetLight = GetComponent<Light>();

        if (targetLight == null)
            return;

        baseColor = targetLight.color;

        idleIntensity = new IdleIntensity()
        {
            normal = targetLight.intensity,
            soft = targetLight.intensity / 2,
            dark = 0.1f,
        };
    }

    public void ResetLight()
    {
        // Alpha is read before the color is overwritten so keepAlphaOnReset can put it back.
        float alpha = targetLight.color.a;
        targetLight.color = baseColor;
        if (keepAlphaOnReset)
        {
            var col = targetLight.color;
            col.a = alpha;
            targetLight.color = col;
        }
    }

    public void ApplyColor(Light light, Color col)
    {
        // The tint goes to the light passed in rather than targetLight, and ignoreSetColor is not
        // checked here.
        light.color = GetTargetColor(col);
    }
}
