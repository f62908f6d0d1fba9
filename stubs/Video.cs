// Stand-in for UnityEngine.Video's VideoPlayer: preparing takes one frame, after which it gives a
// blank texture; it shows no picture.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        int preparedAt = -1;
        Texture tex;
        public void Prepare() { if (preparedAt < 0) preparedAt = Time.frameCount; }
        public bool isPrepared { get { return preparedAt >= 0 && Time.frameCount > preparedAt; } }
        public Texture texture { get { return isPrepared ? tex ?? (tex = new RenderTexture(2, 2, 0)) : null; } }
        public void Play() { Prepare(); }
    }
}
