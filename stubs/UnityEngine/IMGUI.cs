// Stand-in for Unity's immediate-mode GUI and Gizmos: they draw nothing.
namespace UnityEngine
{
    public static class Gizmos { }
    public static class GUI { }
}
