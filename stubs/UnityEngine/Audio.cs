// Stand-in for UnityEngine's audio: an AudioSource plays its clip on the audio clock, which runs
// with the frame clock unscaled, and stops at the clip's end unless it loops.
namespace UnityEngine
{
    public static class AudioSettings
    {
        public static double dspTime { get { return Time.unscaledTime; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing, paused;
        float pos;          // clip time while not running
        double startAt;     // audio-clock time at which clip time 0 plays

        float Length { get { return clip == null ? 0f : clip.length; } }
        bool Running { get { Settle(); return playing && !paused; } }
        void Settle()
        {
            if (playing && !paused && !loop && AudioSettings.dspTime - startAt >= Length) { playing = false; pos = 0; }
        }

        public bool isPlaying { get { return clip != null && Running; } }
        public float time
        {
            get
            {
                if (!Running) return pos;
                float t = (float)(AudioSettings.dspTime - startAt);
                return t < 0 ? 0 : loop && Length > 0 ? t % Length : t;
            }
            set { pos = value; if (Running) startAt = AudioSettings.dspTime - value; }
        }
        public void Play() { PlayScheduled(AudioSettings.dspTime); }
        public void PlayScheduled(double time)
        {
            if (Running) pos = 0;
            startAt = time - pos;
            playing = true; paused = false;
        }
        public void Stop() { playing = paused = false; pos = 0; }
        public void Pause() { if (Running) { pos = time; paused = true; } }
        public void UnPause() { if (playing && paused) { paused = false; startAt = AudioSettings.dspTime - pos; } }
        void OnDisable() { Stop(); }
    }
    public sealed class AudioListener : Behaviour { }
}

// UnityEngine.Audio is imported (ControlAudio) but none of its members are called: a marker type.
namespace UnityEngine.Audio { static class Imported { } }
