// The adventure's progression (level 9, mini-game 1 at 10, the next episode and the mini-game it
// opens; levels 7 and 12 on the desktop build; the end after 70) and the level files it plays.
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ProgressionTests
{
    /// <summary>
    /// The file is read again on each call, so it shows the latest save.
    /// </summary>
    static Hashtable Saved(Play p) => Plist(p.Data, "Player_1_Ann/Player.plist");

    [Fact]
    public void Level9ThenMiniGame1LeadToEpisode2AndOpenMiniGame1()
    {
        using var p = Play.AtLevel(9);
        EngineHost.SeedRandom(9);
        var s = p.Adventure();
        Assert.Contains("textLevelNumber: 9", s);
        Assert.Contains("tasks: blocks 3 hits left, cells -, gem 2 x15, gem 3 x12", s);
        // At most 150 clicks are made.
        for (int i = 0; i < 150 && s.Contains("levelBeh 100"); i++) s = p.Do(MatchLevelTests.Pick());
        Assert.Contains("menuLevel 92", p.Do("wait 3", "wait 4"));
        Assert.Equal((10, 10), ((int)Saved(p)["adventureCurrentLevel"], (int)Saved(p)["adventureProgressLevels"]));
        Assert.Contains("textTable: Episode 1, level 10.", p.Do("click bClose"));

        Assert.Contains("butterfly", p.Do("click bNext", "click bPlay"));
        // Freeing all eight butterflies wins mini-game 1.
        for (int i = 0; i < 8; i++) s = p.Do("click butterfly");
        Assert.Contains("menuLevel 99", s);
        s = p.Do("wait 8", "click bClose");
        Assert.Contains("textTable: Episode 2, level 1.", s);
        Assert.Contains("title: " + text.tips["seasonPrinceOCTOBER"], s);
        Assert.Contains("BG02", s);
        Assert.Equal((11, 11, 1), ((int)Saved(p)["adventureCurrentLevel"], (int)Saved(p)["adventureProgressLevels"], (int)Saved(p)["achMGV_1"]));

        Assert.Contains("menuLevel 12", p.Do("click bClose", "click bAdventure"));   // Difficulty only the first time
        s = p.Do("click bClose", "click bExtras", "click bMiniGames");
        Assert.DoesNotContain("gameLock01", s);
        Assert.Contains("gameLock02", s);
    }

    // RateItNow (7) and PayWall (12) let the desktop build (platform 2, osx) straight in.
    [Theory]
    [InlineData(7)]
    [InlineData(12)]
    public void Levels7And12StartStraightOnTheDesktopBuild(int level)
    {
        using var p = Play.AtLevel(level, ("adventureScore", 100));
        // With a score of 100 there is no difficulty screen.
        var s = p.Adventure(null);
        Assert.Contains("menuLevel 100", s);
        Assert.Contains("textLevelNumber: " + level, s);
    }

    [Fact]
    public void After70TheAdventureEndsAndStartsAgainAt1()
    {
        using var p = Play.AtLevel(70, ("adventureScore", 100));
        var s = p.Adventure(null);
        // At most 200 steps are taken: a snowflake is clicked when one is shown, otherwise the
        // step waits 0.2 s.
        for (int i = 0; i < 200 && s.Contains("menuLevel 100"); i++) s = p.Do(s.Contains("snowflake") ? "click snowflake" : "wait 0.2");
        Assert.True(O_Gameplay.endAdventure);
        Assert.Equal((1, 70), ((int)Saved(p)["adventureCurrentLevel"], (int)Saved(p)["adventureProgressLevels"]));
        Assert.Contains((string)text.tips["textCongratulations2"], p.Do("wait 8"));
        Assert.Contains("menuLevel 11", p.Do("click bClose"));
        Assert.Contains("textTable: Episode 1, level 1.", p.Do("click bClose", "click bClose", "click bAdventure", "wait 1"));
    }

    // Every level file: a real tip (Create.Level casts it to float), mini-game i at 10·i (its game type), a
    // hidden-object level with an object to find, and a match level a player can finish: a task, its gems among
    // the permitted pieces, a permitted bonus if bonuses come (O_FieldPlane.SetRandomPieceTip loops until it
    // draws a permitted one).
    [Fact]
    public void LevelFilesPlaceTheMiniGamesAndKeepTheirMatchLevelsPlayable()
    {
        // miniGame[k] is the game type of level 10 · k, so level 30 must have type 4. Index 0 is
        // never used.
        int[] miniGame = { 0, 11, 9, 4, 5, 6, 7, 8 };
        foreach (var file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Load", "Levels"), "*.plist", SearchOption.AllDirectories)) {
            var h = new Hashtable();
            PListSerializer.LoadPlistFromFile(file, h);
            // Each file is named by its level number.
            int n = int.Parse(Path.GetFileNameWithoutExtension(file)), type = (int)h["GameType"];
            Assert.True(h["tipTipsOnThisLevel"] is float, file);
            // A level that is not a multiple of 10 is a match level (0) or a hidden-object level
            // (1).
            Assert.True(n % 10 == 0 ? type == miniGame[n / 10] : type == 0 || type == 1, file);
            // A hidden-object level needs at least one nested entry with nec 1.
            Assert.True(type != 1 || h.Values.OfType<Hashtable>().Any(o => (int)o["nec"] == 1), file);
            if (type != 0) continue;
            // A missing key counts as 0.
            int Key(string key) => h.ContainsKey(key) ? (int)h[key] : 0;
            // A missing permit string gives no flags. Otherwise the flags are separated by spaces.
            string[] Permit(string key) => ((string)h[key] ?? "").Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            Assert.True(Key("taskLevel1") + Key("taskLevel2") + Key("taskLevel3_1") + Key("taskLevel3_2") > 0, file);
            foreach (var task in new[] { "taskLevel3_1", "taskLevel3_2" })
                Assert.True(Key(task) == 0 || Permit("permitPiece").ElementAtOrDefault(Key(task + "_Tip") - 1) == "1", file);
            // A nonzero youNeedBonus2 needs at least one permitted bonus.
            Assert.True((h.ContainsKey("youNeedBonus2") ? (float)h["youNeedBonus2"] : 0) == 0 || Permit("permitBonus").Contains("1"), file);
        }
    }
}
