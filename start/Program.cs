using System;

/// <summary>
/// Starts the game as the engine would and reads commands from standard input, one a line:
/// show, call &lt;Component&gt; &lt;Method&gt; [args], wait &lt;seconds&gt;, quit.
/// </summary>
public static class Program
{
    public static int Main(string[] _args)
    {
        using (Host host = new Host())
        {
            host.Boot();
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
