/*
 * Read-only colour and intensity pair for a light source.
 */
using UnityEngine;
namespace PubObject.Light
{
    public interface ILightColorIntensity
    {
        Color color { get; }
        float intensity { get; }
    }
}
