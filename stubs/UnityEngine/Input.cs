// Stand-in for Unity's input and device queries. Input is fed by the start's commands between
// frames (SetTouches, PressKey, SetKey, SetMouseButton, PressMouseButton, SetMousePosition); what
// is fed shows from the next frame on, and there is no touch when none is fed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Space = 32, A = 97, B = 98, E = 101, L = 108, O = 111, P = 112, Q = 113, R = 114, S = 115, W = 119,
        LeftShift = 304, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> fedDown = new HashSet<KeyCode>(), fedUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> once = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0], fed;

        static Input() { Engine.OnFrame += NextFrame; }

        /// <summary>The touches of the next frame. After it a Began or Moved touch stays as
        /// Stationary and an Ended or Canceled one goes; SetTouches() with none lifts every finger.</summary>
        public static void SetTouches(params Touch[] touches) { fed = touches; }
        /// <summary>The key goes down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) { fedDown.Add(key); once.Add(key); }
        /// <summary>Holds the key down from the next frame on, or lets it go.</summary>
        public static void SetKey(KeyCode key, bool pressed) { (pressed ? fedDown : fedUp).Add(key); }
        public static void PressMouseButton(int button) { PressKey(KeyCode.Mouse0 + button); }
        public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in releasing) if (held.Remove(k)) up.Add(k);
            releasing = once; once = new HashSet<KeyCode>();
            foreach (KeyCode k in fedDown) if (held.Add(k)) down.Add(k);
            foreach (KeyCode k in fedUp) if (held.Remove(k)) up.Add(k);
            fedDown.Clear(); fedUp.Clear();
            if (fed != null) { current = fed; fed = null; return; }
            current = current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }
    public static class SystemInfo
    {
        /// <summary>A stable id for this machine, made from its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
            }
        }
        /// <summary>No: nothing is drawn here, as on Unity's null graphics device.</summary>
        public static bool supportsInstancing { get { return false; } }
    }
    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int GetMask(params string[] layerNames) { return 0; }
    }
    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }
    /// <summary>Nothing is hit here: no physics world is simulated.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }
}
