// Stand-in for UnityEngine's audio: AudioSource plays a clip over the frame clock.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour { }
    public sealed class AudioListener : Behaviour { }
}
