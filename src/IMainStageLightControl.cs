/*
 * Stage-wide light controls where each call selects its lights through a LightTargetFilter: mode
 * and colour changes over a duration, named animations, stopping and reset.
 */
using StageTimeline.Light;
using UnityEngine;
public interface IMainStageLightControl
{
    void SwitchLightMode(LightTargetFilter select, StageLightMode mode, float duration);    
    void SetColor(LightTargetFilter select, Color color, float duration);
    void Animate(LightTargetFilter select, string animateKey);
    void StopAnimate(LightTargetFilter select);
    void ResetLight();
}
