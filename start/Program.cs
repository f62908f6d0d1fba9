using System;

/// <summary>
/// Starts the game as the engine would and reads commands from standard input, one a line:
/// show, call &lt;Component&gt; &lt;Method&gt; [args], key &lt;KeyCode&gt; down|up|press, touch &lt;finger&gt; &lt;phase&gt; &lt;x&gt; &lt;y&gt;,
/// gui &lt;button text&gt; (an IMGUI button pressed), wait &lt;seconds&gt;, quit.
/// The first argument names the scene to start in (a developer tool's scene); Login by default.
/// </summary>
public static class Program
{
    public static int Main(string[] _args)
    {
        using (Host host = new Host())
        {
            host.Boot(_args.Length > 0 ? _args[0] : Host.FirstScene);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = host.Command(line);
                if (output == null) break;
                if (output.Length > 0) Console.WriteLine(output);
            }
        }
        return 0;
    }
}
