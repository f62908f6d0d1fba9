/*
 * Interpolates light color and intensity between two values. The result is returned as
 * LightColorIntensity, a serializable struct implementing ILightColorIntensity. When useColor is
 * false, only the intensity changes and the from color is kept.
 */
using UnityEngine;

namespace PubObject.Light
{
    public class LightTween
    {
        /// <summary>
        /// 色、強度を線形補間する
        /// useColorをfalseにするとintensityのみを補間
        /// </summary>
        public static LightColorIntensity Lerp<T>(T from, T to, float ratio, bool useColor = true) where T : ILightColorIntensity
        {
            // Both Unity Lerps clamp the ratio to the 0 to 1 range. Example: intensity 1 to 3 at
            // ratio 0.5 gives 2, and at ratio 1.5 gives 3.
            return new LightColorIntensity(
                useColor ? Color.Lerp(from.color, to.color, ratio) : from.color,
                Mathf.Lerp(from.intensity, to.intensity, ratio));
        }
    }

    [System.Serializable]
    public struct LightColorIntensity : ILightColorIntensity
    {
        [SerializeField]
        Color _color;
        [SerializeField]
        float _intensity;

        public Color color { get => _color; set => _color = value; }
        public float intensity { get => _intensity; set => _intensity = value; }

        public LightColorIntensity(Color col, float intensity)
        {
            this._color = col;
            this._intensity = intensity;
        }

        void Reset()
        {
            color = Color.white;
            intensity = 1f;
        }
    }
}
