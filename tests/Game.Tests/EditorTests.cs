// The level editor and the console's and the map's cheat buttons, in a development build (BuildVersion "0.9", a copy
// of the program folder: the editor saves its level there) with cheats turned on by the Options sequence.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class EditorTests
{
    // A new player of that build turns cheats on, back at the main menu.
    static Play CheatsOn()
    {
        var p = Play.NewPlayer();
        p.Cheats();
        p.Do("click bClose");
        return p;
    }

    /// <summary>
    /// Works for single-digit rows only. First throws InvalidOperationException when the row is not
    /// on the screen.
    /// </summary>
    static string Row(string screen, int y) => screen.Split('\n').First(l => l.StartsWith("  row " + y + " ")).Substring(9);

    static int TimeLeft(string screen) => int.Parse(Regex.Match(screen, @"time left (\d+)s").Groups[1].Value);

    [Fact]
    public void EditsArePaintedSavedAndComeBackOnReload()
    {
        using var build = new MenuTests.OtherBuild("BuildVersion", "0.9");
        using var p = CheatsOn();
        p.Adventure();
        Assert.Contains("no field cell 1 5", p.Do("cell 1 5"));      // no cell there: nothing to click in play
        Assert.Contains("editor: Field, tile 0, helper at 0.1 0.2", p.Do("key F6", "mouse 500 400"));
        foreach (var text in new[] { "", "9x" })                      // a field cleared or a letter typed keeps its number
            Assert.DoesNotContain("\n!", p.Do("gui TimeL=" + text));
        // Neither input changed the stored 90.
        Assert.Equal(90, O_Level.timeLevel);
        Assert.Contains("editor: Pieces, tile 3", p.Do("gui Pieces", "scroll 2", "cell 4 2"));
        p.Do("gui Blocks x1", "cell 6 3", "gui Ice", "cell 7 4", "cell 4 7 right", "gui Field", "cell 3 2 right", "cell 1 5", "cell 8 2 right", "cell 8 2");
        Assert.Single(O_Level.level.GetComponentsInChildren(typeof(O_FieldPlane)).Cast<O_FieldPlane>(), f => f.ix == 8 && f.iy == 2);
        var s = p.Do("gui taskLevel3_1_Tip 2=20", "gui Save");
        // The trailing space keeps "levelBeh 100" from matching.
        Assert.Contains("levelBeh 10 ", s);                           // played again from the file
        Assert.Contains("tasks: blocks 5 hits left, cells -, gem 2 x20", s);
        string[] edited = { "            3   3   4   1   2   3   4   1", "        2   2   3   #1  1   4   3   2   2",
                            "        3   1   1   2   4*  4   1   3   3", ".       4   3   2   2   1   3   2   4   1",
                            "        2   3   1   1   3   2   4   4   1*" };
        Assert.Equal(edited, new[] { 2, 3, 4, 5, 7 }.Select(y => Row(s, y)));
        Assert.Equal("            1   3   4   1   2   3   4   1", Row(p.Do("gui Pieces", "cell 4 2"), 2));
        // Reloading brings back the saved row, so the piece painted after the save is lost.
        Assert.Equal(edited[0], Row(p.Do("key R"), 2));               // the unsaved piece is gone
    }

    [Fact]
    public void EachConsoleCheatButtonDoesItsJob()
    {
        using var build = new MenuTests.OtherBuild("BuildVersion", "0.9");
        using var p = CheatsOn();
        p.Adventure();
        var s = p.Shown;
        Assert.Contains("bLevelNext, bLevelPrev, bTimePlus, bTimeMinus, bFinishLevel, bFullAmmo", s);
        int t = TimeLeft(s);
        // The clock keeps running between screens, so only a range can be checked.
        Assert.InRange(TimeLeft(s = p.Do("click bTimePlus")), t + 5, t + 8);
        Assert.InRange(TimeLeft(p.Do("click bTimeMinus")), TimeLeft(s) - 11, TimeLeft(s) - 8);
        s = p.Do("click bFullAmmo");
        Assert.Contains("textCoins: 1", s);
        Assert.Contains("bMagic1, bMagic2, bMagic3", s);
        Assert.Equal((100, 100, 100, 100), (O_Gameplay.amountLeaf, O_Gameplay.amountClover, O_Gameplay.amountFlower, O_Gameplay.amountMana));
        Assert.Contains("textLevelNumber: 2", p.Do("click bLevelNext"));
        Assert.Contains("tasks: blocks 4 hits left", p.Do("click bLevelPrev"));
        Assert.Contains("textLevelNumber: 1", p.Shown);
        Assert.Contains("menuLevel 94", p.Do("wait 3", "click bFinishLevel"));
    }

    [Fact]
    public void MapCheatButtonsAct()
    {
        using var build = new MenuTests.OtherBuild("BuildVersion", "0.9");
        using var p = CheatsOn();
        Assert.Contains("buttons: bClose, bNext, bLevelNext, bLevelPrev, bReloadText", p.Do("click bAdventure", "click bRelax", "click bClose"));
        Assert.Contains("textTable: Episode 1, level 2.", p.Do("click bLevelNext"));
        // Going back from level 1.2 passes 1.1 and wraps round to the last level, 7.10.
        Assert.Contains("textTable: Episode 7, level 10.", p.Do("click bLevelPrev", "click bLevelPrev"));
        text.tips["Adventure1"] = "stale";                            // bReloadText reads Text.plist again
        // From 7.10, bLevelNext wraps round to 1.1. The tips come from Text.plist again, not from
        // the "stale" one.
        Assert.Contains("textTable: Episode 1, level 1.", p.Do("click bReloadText", "click bLevelNext"));
    }
}
