// Stand-in for UnityEngine.WWW as the chart editors use it: reads a file:// (or plain) path at
// once; GetAudioClip gives a clip whose length comes from the file's WAV header.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly byte[] bytes = new byte[0];
        public string url { get; private set; }
        public string error { get; private set; }
        public override bool keepWaiting { get { return false; } }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException) { error = ex.Message; }
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public AudioClip GetAudioClip()
        {
            AudioClip clip = new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
            if (bytes.Length >= 44 && BitConverter.ToInt32(bytes, 28) > 0)
                clip.length = BitConverter.ToInt32(bytes, 40) / (float)BitConverter.ToInt32(bytes, 28);
            return clip;
        }
    }
}
