// Stand-in for Unity's input and device queries: Input is fed by the start's commands.
namespace UnityEngine
{
    public static class Input { }
    public struct Touch { }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public static class Screen { }
    public static class SystemInfo { }
    public static class QualitySettings { }
    public struct LayerMask { }
    public static class Physics { }
    public struct RaycastHit { }
}
