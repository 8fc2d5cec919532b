// Stand-in for the Unity player: the program; commands from FILE or standard input (see README).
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
