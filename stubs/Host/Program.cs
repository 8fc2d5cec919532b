// The host standing in for the Unity player: the program. `dotnet run --project stubs/Host [-- [--data DIR] [FILE]]`
// plays the game from build scene 0, reading commands (see GameHost.Command) one a line from FILE or standard
// input and printing the screen after the start and after each command. It stops at `quit` or at the end of the
// input, which closes the window the same way. --data DIR: the player's data folder (default: per-user folder).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = null, file = null;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else file = args[i];
        }
        TextReader input = file != null ? new StreamReader(file) : Console.In;
        bool echo = file != null || Console.IsInputRedirected;
        var host = new GameHost(data);
        Console.Write(host.Screen());
        string line;
        while (!host.Ended && (line = input.ReadLine()) != null) {
            if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            Console.Write(host.Command(line));
        }
        if (!host.Ended) Console.Write(host.Command("quit"));
        return 0;
    }
}
