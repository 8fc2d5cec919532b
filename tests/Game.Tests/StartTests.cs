// The start (loader, intro, new player, main menu, quit, restart) and the plist files it rests on.
using System.Collections;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerReachesTheMainMenuAndTheNextStartGoesThere()
    {
        using var p = new Play();
        Assert.Contains("bClose: Skip", p.Do("wait 4"));
        Assert.Contains("menuLevel 8", p.Do("click bClose", "wait 4"));
        var menu = p.Do("type Ann", "key Return");
        Assert.Contains("menuLevel 1", menu);
        Assert.Contains("Welcome, Ann", menu);
        Assert.True(File.Exists(Path.Combine(p.Data, "Player_1_Ann", "Player.plist")));
        Assert.True(File.Exists(Path.Combine(p.Data, "Config.plist")));
        p.Do("quit");
        Assert.True(p.Host.Ended);

        // Reuses the first run's data folder, so the second start reaches the welcome menu after
        // the skip without a name being typed again.
        using var again = new Play(p.Data);
        Assert.Contains("Welcome, Ann", again.Do("wait 4", "click bClose", "wait 4"));
    }

    [Fact]
    public void PlistKeepsEachTypeTheCodeCasts()
    {
        // A fresh GUID in the name gives each run its own temporary file.
        string path = Path.Combine(Path.GetTempPath(), "plist-" + System.Guid.NewGuid().ToString("N") + ".plist");
        var nested = new Hashtable { ["level"] = 7 };
        // Each value gets a different kind: int, float, bool, string, empty string and a nested
        // table.
        PListSerializer.SavePlistToFile(path, new Hashtable {
            ["i"] = 3, ["f"] = 0.75f, ["b"] = true, ["s"] = "Ann", ["e"] = "", ["h"] = nested });
        var back = new Hashtable();
        PListSerializer.LoadPlistFromFile(path, back);
        File.Delete(path);
        // Each unboxing cast below must match the loaded type exactly; an int read back as a long
        // or a float read back as a double would throw InvalidCastException.
        Assert.Equal(3, (int)back["i"]);
        Assert.Equal(0.75f, (float)back["f"]);
        Assert.True((bool)back["b"]);
        Assert.Equal("Ann", (string)back["s"]);
        // The empty string must come back as an empty string rather than null.
        Assert.Equal("", (string)back["e"]);
        Assert.Equal(7, (int)((Hashtable)back["h"])["level"]);
    }
}
