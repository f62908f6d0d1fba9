// Stand-in for Cinemachine and Cinemachine.Timeline: plain camera components, and a timeline track
// (bound to a CinemachineBrain) whose shots hold the virtual camera set on them; when a shot starts,
// the bound brain's live camera becomes the shot's camera.
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour { }
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase { }
    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineVirtualCameraBase ActiveVirtualCamera { get; internal set; }
    }
}

namespace Cinemachine.Timeline
{
    [TrackClipType(typeof(CinemachineShot))]
    [TrackBindingType(typeof(CinemachineBrain))]
    public class CinemachineTrack : TrackAsset
    {
        internal override Playable CreateClipPlayable(TimelineClip clip, PlayableDirector director)
        {
            ScriptPlayable<ShotBehaviour> playable = ScriptPlayable<ShotBehaviour>.Create(new PlayableGraph());
            playable.GetBehaviour().brain = director.GetGenericBinding(this) as CinemachineBrain;
            playable.GetBehaviour().camera = (clip.asset as CinemachineShot)?.VirtualCamera.defaultValue as CinemachineVirtualCameraBase;
            return playable;
        }
    }

    internal class ShotBehaviour : PlayableBehaviour
    {
        internal CinemachineBrain brain;
        internal CinemachineVirtualCameraBase camera;
        public override void OnBehaviourPlay(Playable playable, FrameData info) { if (brain != null) brain.ActiveVirtualCamera = camera; }
    }

    public sealed class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;
    }
}
