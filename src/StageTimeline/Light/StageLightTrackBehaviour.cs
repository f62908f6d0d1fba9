/*
 * Playable behaviour that carries one light operation from a clip to a light control and performs
 * it when the clip starts playing. Clips configure it through one of three setters. Each setter
 * stores the control, the target filter and its own parameters, and sets operateMode, so a later
 * setter call replaces the earlier choice. OnBehaviourPlay dispatches on operateMode. Nothing else
 * is overridden, so the behaviour does nothing while the clip continues or when it ends.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace StageTimeline.Light
{
    public class StageLightTrackBehaviour : PlayableBehaviour
    {
        string animateKey = string.Empty;
        /// <summary>
        /// Defaults to Switch. That default is acted on only if a setter has also supplied
        /// lightCon.
        /// </summary>
        private OperateMode operateMode;
        LightTargetFilter select;
        IMainStageLightControl lightCon;

        private float translateDuration;
        private StageLightMode mode;
        private Color color;
        private PlayStateEvent playEvent;

        public void SetSwitching(IMainStageLightControl lightCon, LightTargetFilter select, StageLightMode mode, float duration)
        {
            this.lightCon = lightCon;
            operateMode = OperateMode.Switch;
            this.select = select;
            this.mode = mode;
            translateDuration = duration;
        }

        public void SetColor(IMainStageLightControl lightCon, LightTargetFilter select, Color col, float duration)
        {
            this.lightCon = lightCon;
            operateMode = OperateMode.Color;
            this.select = select;
            color = col;
            translateDuration = duration;
        }

        /// <summary>
        /// Animate ignores translateDuration. The stored play event decides between start, stop and
        /// reset.
        /// </summary>
        public void SetAnimate(IMainStageLightControl lightCon, LightTargetFilter select, string animateKey, PlayStateEvent playEvent)
        {
            this.lightCon = lightCon;
            operateMode = OperateMode.Animate;
            this.select = select;
            this.animateKey = animateKey;
            this.playEvent = playEvent;
        }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            // A clip whose owner had no light control leaves lightCon null, so playing that clip
            // does nothing.
            if (lightCon != null)
            {
                switch (operateMode)
                {
                    case OperateMode.Switch:
                        lightCon.SwitchLightMode(select, mode, translateDuration);
                        break;
                    case OperateMode.Color:
                        lightCon.SetColor(select, color, translateDuration);
                        break;
                    case OperateMode.Animate:
                        switch (playEvent)
                        {
                            case PlayStateEvent.Start:
                                lightCon.Animate(select, animateKey);
                                break;
                            case PlayStateEvent.Stop:
                                lightCon.StopAnimate(select);
                                break;
                            // Reset first stops the filtered animations, then calls ResetLight.
                            // ResetLight takes no filter, so it is not limited to the filtered
                            // lights.
                            case PlayStateEvent.Reset:
                                lightCon.StopAnimate(select);
                                lightCon.ResetLight();
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            base.OnBehaviourPlay(playable, info);
        }

        public enum OperateMode
        {
            Switch,
            Color,
            Animate
        }
    }
}
