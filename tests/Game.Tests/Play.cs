// Test helper: a play session of the host in a new empty player folder. The engine stand-in is one per
// process, so the tests run one at a time.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public GameHost Host;
    public string Shown;

    public Play(string data = null)
    {
        if (data != null) Data = data;
        Directory.CreateDirectory(Data);
        Host = new GameHost(Data);
        Shown = Host.Screen();
    }

    // Runs the commands, one a line; returns the last screen.
    public string Do(params string[] commands)
    {
        foreach (var c in commands) Shown = Host.Command(c);
        return Shown;
    }

    // From the start to the main menu of a new player NAME.
    public static Play NewPlayer(string name = "Ann")
    {
        var p = new Play();
        p.Do("wait 4", "click bClose", "wait 4", "type " + name, "key Return");
        return p;
    }

    public void Dispose() { try { Directory.Delete(Data, true); } catch (IOException) { } }
}
