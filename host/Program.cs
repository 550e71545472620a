/*
 * The start: dotnet run --project host -- [scene] [--prefs FILE] [--seed N] [--debug]
 * Builds the scene, then reads one command a line until quit or the end of input:
 * look, press BUTTON, tap SPRITE, gui LABEL, type TEXT, wait SECONDS, quit.
 */
using System;
using System.Text;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.InputEncoding = Encoding.UTF8;
        string scene = "MenuScenes", prefs = null;
        int? seed = null;
        bool debug = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--prefs": prefs = args[++i]; break;
                case "--seed": seed = int.Parse(args[++i]); break;
                case "--debug": debug = true; break;
                default: scene = args[i]; break;
            }
        }
        var session = new Session(scene, prefs, seed, debug);
        Console.Write(session.TakeOutput());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(session.Do(line));
            if (line.Trim() == "quit") return 0;
        }
        Console.Write(session.Do("quit"));
        return 0;
    }
}
