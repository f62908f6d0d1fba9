// Stand-in for Cinemachine and Cinemachine.Timeline: plain camera components, and a timeline track
// (bound to a CinemachineBrain) whose shots hold the virtual camera set on them.
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour { }
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase { }
    public class CinemachineBrain : MonoBehaviour { }
}

namespace Cinemachine.Timeline
{
    [TrackClipType(typeof(CinemachineShot))]
    [TrackBindingType(typeof(CinemachineBrain))]
    public class CinemachineTrack : TrackAsset { }

    public sealed class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;
    }
}
