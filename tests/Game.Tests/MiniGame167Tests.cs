// Mini-games 1, 6 and 7 (trap, snowflakes, church), chosen on the mini-game screen (Extras, Mini-games)
// by a player whose adventure progress opens them all.
using System.Linq;
using Xunit;

/// <summary>
/// Every test builds its own session through AtMiniGames and then drives one mini-game through
/// Play.Do.
/// </summary>
public class MiniGame167Tests
{
    static Play AtMiniGames()
    {
        // Progress 70 is written into Player.plist; the game7 button being visible confirms the
        // screen is unlocked.
        var p = Play.AtLevel(1, ("adventureProgressLevels", 70));
        Assert.Contains("game7", p.Do("click bExtras", "click bMiniGames"));
        return p;
    }

    /// <summary>
    /// Takes the first screen line starting with "buttons:", drops that 8-character prefix, and
    /// compares the comma-separated names after trimming. First throws if the screen has no buttons
    /// line.
    /// </summary>
    static bool Shows(Play p, string button) =>
        p.Shown.Split('\n').First(l => l.StartsWith("buttons:")).Substring(8).Split(',').Any(b => b.Trim() == button);

    // Catches snowflakes as they come until the game leaves menuLevel 100 or `count` are caught.
    static void Catch(Play p, int count)
    {
        // One command per pass, either a click or a 0.2 s wait. The 200-pass cap ends a game that
        // never finishes.
        for (int i = 0; i < 200 && count > 0 && p.Shown.Contains("menuLevel 100"); i++)
            if (Shows(p, "snowflake")) { p.Do("click snowflake"); count--; } else p.Do("wait 0.2");
    }

    [Fact]
    public void TrapIsWonWhenEveryButterflyIsFreed()
    {
        using var p = AtMiniGames();
        // This click misses, and that miss is why accuracyAmateurV[1] stays 0 below.
        p.Do("click game1", "mouse 10 10", "click");   // a click beside the butterflies
        // Seven of the eight butterflies listed in the field are freed, so the game stays at 100
        // until the eighth.
        for (int i = 0; i < 7; i++) p.Do("click butterfly");
        Assert.Contains("menuLevel 100", p.Shown);
        Assert.Contains("menuLevel 99", p.Do("click butterfly"));
        Assert.False(Shows(p, "butterfly"));
        Assert.Equal(1, Player.achMGV[1]);
        Assert.Equal(0, Player.accuracyAmateurV[1]);
        Assert.Contains("Congratulations", p.Do("wait 2"));
    }

    [Fact]
    public void MouseAtAButterflysPixelsThenClickFreesThatOne()
    {
        using var p = AtMiniGames();
        // The second screen is missing exactly 512,324, the butterfly under the pointer, rather
        // than the first one in the list.
        Assert.Contains("field: butterfly 752,444 632,444 512,444 392,444 272,444 752,324 632,324 512,324;", p.Do("click game1"));
        Assert.Contains("field: butterfly 752,444 632,444 512,444 392,444 272,444 752,324 632,324;", p.Do("mouse 512 324", "click"));
    }

    [Fact]
    public void TrapsCoinsFlyToTheCounterAllFoundGiveItsWealthMedalOneLeftNone()
    {
        using var p = AtMiniGames();
        // With a single coin collected, the win still leaves wealthCollectorV[1] at 0.
        p.Do("click game1", "click coin");
        for (int i = 0; i < 8; i++) p.Do("click butterfly");
        Assert.Equal((1, 0), (Player.achMGV[1], Player.wealthCollectorV[1]));

        using var q = AtMiniGames();
        Assert.Contains("textCoins: 2", q.Do("click game1", "click coin", "click coin", "wait 2"));
        for (int i = 0; i < 8; i++) q.Do("click butterfly");
        // After two coins, the result tables are closed and the achievements screen lists
        // WealthCollectorZero02 but not WealthCollectorZero01.
        Assert.DoesNotContain("WealthCollectorZero01", q.Do("wait 4", "click bClose", "wait 2", "click bClose", "wait 2", "click bAchievements"));
        Assert.Contains("WealthCollectorZero02", q.Shown);
    }

    [Fact]
    public void TrapAgainstTheClockRunsOutAfterTheLevelsTime()
    {
        using var p = AtMiniGames();
        // On Action the clock runs, so one freed butterfly and 55 s still leave the game running.
        p.Do("click bAction", "click game1", "click butterfly", "wait 55");
        Assert.Contains("menuLevel 100", p.Shown);
        Assert.Contains("menuLevel 9", p.Do("wait 20"));   // 97 time is up, then its table 96 (the console's clock)
        // Running out of time earns no win medal.
        Assert.Equal(0, Player.achMGV[1]);
    }

    [Fact]
    public void SnowflakesAreWonByCatchingTheLevelsCountWithNoneMissed()
    {
        using var p = AtMiniGames();
        p.Do("click game6");
        // Nine catches are not enough to end the level.
        Catch(p, 9);
        Assert.Contains("menuLevel 100", p.Shown);
        Catch(p, 1);
        Assert.Contains("menuLevel 99", p.Shown);
        Assert.Equal(1, Player.achMGV[6]);
        Assert.Equal(1, Player.accuracyAmateurV[6]);
    }

    [Fact]
    public void SnowflakesAreLostWhenFiveFall()
    {
        using var p = AtMiniGames();
        // Following that timing from a start at once, the fifth flake begins at 5.6 s and lands at
        // 11.85 s, which falls inside the next 1.5 s wait (to 12.1 s).
        Assert.Contains("menuLevel 100", p.Do("click game6", "wait 10.6"));   // one every 1.4 s, 6.25 s down: four have fallen
        Assert.Contains("menuLevel 87", p.Do("wait 1.5"));
        Assert.Contains("You lose!", p.Do("wait 4"));
        Assert.Equal(0, Player.achMGV[6]);
    }

    [Fact]
    public void SnowQueenIsWonPastHerIciclesAndLostByThreeWrongClicks()
    {
        using var p = AtMiniGames();
        p.Do("click game7");
        // Catch stops as soon as the screen leaves menuLevel 100, so reaching 99 shows the level
        // was won within ten catches.
        Catch(p, 10);
        Assert.Contains("menuLevel 99", p.Shown);
        Assert.Equal(1, Player.accuracyAmateurV[7]);

        using var q = AtMiniGames();
        // The click beside, plus this icicle, make two wrong clicks; the next icicle is the third.
        q.Do("click game7", "wait 3", "mouse 10 10", "click", "click icicle");
        Assert.Contains("menuLevel 100", q.Shown);
        Assert.Contains("menuLevel 87", q.Do("click icicle"));
        Assert.Equal(0, Player.achMGV[7]);
    }
}
