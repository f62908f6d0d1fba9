// Stand-in for UnityEditor.EditorUtility's file panel, which the chart recorder opens in the
// editor: the developer types the file's path, read as the next line of the start's input.
using System;

namespace UnityEditor
{
    public static class EditorUtility
    {
        public static string OpenFilePanel(string title, string directory, string extension)
        {
            Console.WriteLine(title + " (" + directory + ", *." + extension + "): type the path");
            return Console.ReadLine() ?? "";
        }
    }
}
