/*
 * Extends the colour listener with light-mode switches over a duration.
 */
namespace StageTimeline.Light
{
    public interface ILightControlListener:ILightColorListener
    {
        void OnSwitchLightMode(StageLightMode mode, float duration);
    }
}
