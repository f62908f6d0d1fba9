// Stand-in for Unity's immediate-mode GUI and Gizmos: they draw nothing (a label's text is kept); a
// button is pressed only when a test feeds a press of it (GUI.Press) for the next OnGUI pass.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        static string pressed;
        /// <summary>The button with this text reports one press the next time OnGUI draws it.</summary>
        public static void Press(string text) { pressed = text; }
        public static bool Button(Rect position, string text)
        {
            if (text != pressed) return false;
            pressed = null;
            return true;
        }
        /// <summary>The text the last Label drew, as the screen shows it.</summary>
        public static string LastLabel;
        public static void Label(Rect position, string text, GUIStyle style) { LastLabel = text; }
    }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
