/*
 * Single-method contract for resetting lights.
 */
namespace StageTimeline.Light
{
    public interface ILightResetControl
    {
        void ResetLight();
    }
}
