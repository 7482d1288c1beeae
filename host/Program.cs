using System;
using System.IO;

/// <summary>Starts the game from its start-up scene and takes typed commands, one a line.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        GameHost.Start(data);
        string line;
        while (!GameHost.Ended && (line = Console.ReadLine()) != null)
        {
            string output = GameHost.Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
