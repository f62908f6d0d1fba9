/*
 * Supplies a single float ratio on request.
 */
namespace StageTimeline.Light
{
    public interface IRatioProvider
    {
        float GetRatio();
    }
}
