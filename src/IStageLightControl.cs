/*
 * Flow-facing light contract with no target filter: switch mode or colour over a duration.
 */
using StageTimeline;
using StageTimeline.Light;
using UnityEngine;
/// <summary>
/// 給流程控制的開關燈界面
/// </summary>
public interface IStageLightControl
{    
    void SwitchLightMode(StageLightMode mode, float duration);
    void SetColor(Color color, float duration);    
}
