// The start: the host doing the engine's part. It builds the scene, then reads commands, one a line,
// from standard input (a file can be piped in) and prints the screen after each.
//   dotnet run --project example -- [--prefs FILE] [--seed N]
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        int seed = 0;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed)) i++;
            else if (args[i] == "--help" || args[i] == "-h")
            {
                Console.WriteLine("usage: example [--prefs FILE] [--seed N]\n  --prefs FILE  keep the progress (PlayerPrefs) in FILE from one start to the next\n  --seed N      the random seed (pieces, shop game)\n\n" + Host.HelpText);
                return 0;
            }
            else
            {
                Console.Error.WriteLine("unknown option '" + args[i] + "' (--prefs FILE, --seed N, --help)");
                return 2;
            }
        }

        var host = new Host(Scene.Build(seed, prefs));
        Console.WriteLine("Block puzzle (host build). Type help for the commands.");
        Console.WriteLine(host.Screen());
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine();
            Console.WriteLine("> " + line);
            Console.WriteLine(host.Do(line));
        }
        return 0;
    }
}
