// Test helper: a play session of the host in a new empty player folder. The engine stand-in is one per
// process, so the tests run one at a time.
using System;
using System.Collections;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    /// <summary>
    /// Each session gets its own temporary folder.
    /// </summary>
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public GameHost Host;
    public string Shown;

    public Play(string data = null)
    {
        // Passing an existing folder starts another session on the same files. When both are
        // disposed, the second delete finds nothing; DirectoryNotFoundException is an IOException,
        // so it is ignored.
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

    // A player file's (or another data file's) values.
    public static Hashtable Plist(string data, string file)
    {
        var h = new Hashtable();
        PListSerializer.LoadPlistFromFile(Path.Combine(data, file), h);
        return h;
    }

    // Player Ann made and quit at adventure level LEVEL, with these other Player.plist values; then the next start, at the main menu.
    public static Play AtLevel(int level, params (string key, int value)[] values)
    {
        var first = NewPlayer();
        // Quitting writes the Player.plist that is changed below.
        first.Do("quit");
        // This is a full path. Path.Combine returns a rooted second path unchanged, so Plist reads
        // this file.
        string file = Path.Combine(first.Data, "Player_1_Ann", "Player.plist");
        var h = Plist(first.Data, file);
        h["adventureCurrentLevel"] = level;
        // Progress is set to the current level, and the given values come after it, so they can
        // overwrite both.
        h["adventureProgressLevels"] = level;
        foreach (var (key, value) in values) h[key] = value;
        PListSerializer.SavePlistToFile(file, h);
        var p = new Play(first.Data);
        p.Do("wait 4", "click bClose", "wait 4");
        return p;
    }

    // From the main menu into the adventure's next level; a player with no score yet picks the DIFFICULTY first.
    public string Adventure(string difficulty = "bRelax")
    {
        Do("click bAdventure");
        // Null skips the difficulty screen, which a player who already has a score doesn't see.
        if (difficulty != null) Do("click " + difficulty, "click bClose");
        return Do("click bNext", "click bPlay", "wait 3");
    }

    // In Options: both volumes under 0.1, tips off, then the cheat buttons (cheats on in a development build).
    public string Cheats() => Do("click bOptions", "press bSoundVolume", "mouse 300 300", "release", "press bMusicVolume", "mouse 300 300",
                                 "release", "click bShowTips", "click bCh01", "click bCh02", "click bCh03", "click bCh04");

    public void Dispose() { try { Directory.Delete(Data, true); } catch (IOException) { } }
}
