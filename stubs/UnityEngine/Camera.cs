// Stand-in for Unity's cameras, lights, particles, projectors and special renderers: they hold
// what is set and draw nothing. Camera.main and the screen-to-world math are real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        const float FieldOfView = 60f;
        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
                // Falls back to any enabled camera, whereas Unity gives null when none carries the
                // MainCamera tag.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        // A screen point as a direction in camera space, at depth 1.
        Vector3 Direction(Vector3 p)
        {
            // A fixed 60-degree vertical field of view, Unity's default, over the whole screen;
            // the screen centre gives (0, 0, 1).
            float h = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            return new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, 1);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (Direction(position) * position.z); }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Direction(position)); }
    }

    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        bool loop = true, playOnAwake = true, playing, paused;
        float duration = 5f, startDelay, pausedAt, startTime;
        Vector3 startSize = Vector3.one;

        public MainModule main { get { return new MainModule(this); } }
        /// <summary>Playing from Play until its duration (and start delay) is over, unless it loops.</summary>
        public bool isPlaying { get { return playing && !paused && (loop || Time.time - startTime < startDelay + duration); } }
        public void Play() { if (paused) startTime = Time.time - pausedAt; else if (!isPlaying) startTime = Time.time; playing = true; paused = false; }
        public void Pause() { if (isPlaying) { paused = true; pausedAt = Time.time - startTime; } }
        public void Stop() { playing = paused = false; }
        void OnEnable() { if (playOnAwake) Play(); }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
            public float duration { get { return ps.duration; } }
            public float startDelayMultiplier { get { return ps.startDelay; } set { ps.startDelay = value; } }
            public float startSizeXMultiplier { get { return ps.startSize.x; } set { ps.startSize.x = value; } }
            public float startSizeYMultiplier { get { return ps.startSize.y; } set { ps.startSize.y = value; } }
            public float startSizeZMultiplier { get { return ps.startSize.z; } set { ps.startSize.z = value; } }
        }
    }
    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2]; // a new LineRenderer has two positions, as in Unity
        public int positionCount { get { return positions.Length; } set { System.Array.Resize(ref positions, value); } }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetColors(Color start, Color end) { }
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class Projector : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 100f;
    }
    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
    }
    public static class Graphics
    {
        /// <summary>
        /// Both overloads copy nothing, unlike Unity, which renders the source into the target.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) { }
    }
}
