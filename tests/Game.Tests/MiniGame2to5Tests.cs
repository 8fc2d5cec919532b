// Mini-games 2 to 5 (flowers, clover, daisies, bees), chosen on the mini-game screen and played on the
// printed field (pointer pixels), with their win and loss rules.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds the random source and unlocks exactly the mini-game it plays.
/// </summary>
public class MiniGame2to5Tests
{
    static Play MiniGame(int i)
    {
        // Seeding before the session is created keeps each field layout repeatable.
        EngineHost.SeedRandom(7);
        var p = Play.NewPlayer();
        // Writes the static directly after the player exists: game i needs progress 10 × i, for
        // example 20 for game 2. If the check fails, the screen is passed as the message.
        Player.adventureProgressLevels = 10 * i;
        p.Do("click bExtras", "click bMiniGames", "click game" + i);
        Assert.True(p.Shown.Contains("menuLevel 100"), p.Shown);
        return p;
    }

    // The positions of the pieces named name on the printed field
    static (int x, int y)[] Field(string screen, string name)
    {
        // Greedy ".*" matches the last " name " on the field line. For example, "clover4 100,200
        // 300,400;" gives [(100,200),(300,400)], and no match gives an empty array.
        var m = Regex.Match(screen, @"field:.* " + name + " ([-0-9, ]+);");
        return !m.Success ? new (int, int)[0] : m.Groups[1].Value.Split(' ')
            .Select(s => s.Split(',')).Select(a => (int.Parse(a[0]), int.Parse(a[1]))).ToArray();
    }

    /// <summary>
    /// Gives an empty string when the screen has no textTask line.
    /// </summary>
    static string Task(string screen) => Regex.Match(screen, @"textTask: (\d+)").Groups[1].Value;

    // The set's target is the flower shown twice: in the row and as the sample above it
    static string Target(string screen) =>
        Regex.Matches(screen, @"(flower\d)(?: -?\d+,-?\d+){2};").Select(m => m.Groups[1].Value).FirstOrDefault();

    [Fact]
    public void FlowerMagicIsChosenOnTheMiniGameScreenAndWonThenTheScreenComesBack()
    {
        using var p = MiniGame(2);
        for (int i = 0; i < 60 && p.Shown.Contains("menuLevel 100"); i++) {
            string target = Target(p.Shown);
            // A target is clicked only when it appears in the buttons line followed by a comma;
            // otherwise the game waits 0.5 s, for at most 60 passes.
            p.Do(target != null && Regex.IsMatch(p.Shown, "buttons:.* " + target + ",") ? "click " + target : "wait 0.5");
        }
        Assert.Contains("menuLevel 99", p.Shown);
        // 99 moves on to 98 after 4 s, and closing returns to the mini-game screen (14).
        Assert.Contains("menuLevel 98", p.Do("wait 4"));
        Assert.Equal(1, Player.achMGV[2]);
        Assert.Contains("menuLevel 14", p.Do("click bClose", "wait 2"));
    }

    [Fact]
    public void AWrongFlowerBreaksTheSetOnlyTheRightOneCounts()
    {
        using var p = MiniGame(2);
        p.Do("wait 2");
        // With one pair before ";", this matches only a flower shown once, so it is never the
        // target.
        string wrong = Regex.Matches(p.Shown, @"(flower\d) -?\d+,-?\d+;").Select(m => m.Groups[1].Value).First();
        Assert.Contains("textTask: 5", p.Do("click " + wrong));
        // The wrong click leaves the task at 5 and sets breakstab, which clears again within 6 s.
        Assert.True(O_MiniGame2.breakstab);
        p.Do("wait 6");
        Assert.False(O_MiniGame2.breakstab);
        Assert.Contains("textTask: 4", p.Do("click " + Target(p.Shown)));
        Assert.True(O_MiniGame2.newstab);
    }

    [Fact]
    public void ACloverUnderALeafCanNotBePickedAnUncoveredOneCanAndTheLastEndsIt()
    {
        using var p = MiniGame(3);
        // Without the pointer on it, the clover cannot be picked and the task stays 3.
        Assert.Contains("textTask: 3", p.Do("click clover4"));
        for (int left = 2; left >= 0; left--) {
            // Moving the pointer to the first clover4 position before each click lets the pick
            // count: 2, 1, then 0.
            var (x, y) = Field(p.Shown, "clover4")[0];
            p.Do($"mouse {x} {y}");
            Assert.Contains("textTask: " + left, p.Do("click clover4"));
        }
        Assert.Equal(310, O_MiniGame3.levelBeh);
        Assert.Contains("menuLevel 99", p.Shown);
        // The early miss costs the accuracy medal, although the level ends at levelBeh 310 and 99.
        Assert.Equal(0, Player.accuracyAmateurV[3]);
    }

    [Fact]
    public void CloversAllPickedWithoutAMissGiveTheAccuracyMedal()
    {
        using var p = MiniGame(3);
        for (int i = 0; i < 3; i++) {
            var (x, y) = Field(p.Shown, "clover4")[0];
            p.Do($"mouse {x} {y}", "click clover4");
        }
        Assert.Contains("menuLevel 99", p.Shown);
        Assert.Equal(1, Player.accuracyAmateurV[3]);
    }

    [Fact]
    public void AFireballKnocksADaisyAShieldTurnedToItStopsItNoDaisyLeftLosesTimeHeldOutWins()
    {
        using var p = MiniGame(4);
        // The component is fetched so fireballs can be launched directly with fire.
        var game = O_Gameplay.level.GetComponent<O_MiniGame4>();
        Assert.Contains("shield1 682,384;", p.Do("mouse 1000 384"));   // the pointer left of the bed
        // Both shots start at x -2.5. Neither shield position faces them, so each one lowers the
        // task by one.
        game.fire(new Vector3(-2.5f, 0, -1), new Vector3(2.5f, 0, 0));
        Assert.Contains("textTask: 9", p.Do("wait 0.8"));
        Assert.Contains("shield1 512,214;", p.Do("mouse 512 0"));      // below it
        game.fire(new Vector3(-2.5f, 0, -1), new Vector3(2.5f, 0, 0));
        Assert.Contains("textTask: 8", p.Do("wait 0.8"));

        // Forcing one daisy left makes the next hit lose (87).
        O_MiniGame4.flowers_left = 1;
        game.fire(new Vector3(2.5f, 0, -1), new Vector3(-2.5f, 0, 0));
        Assert.Contains("menuLevel 87", p.Do("wait 2"));
        Assert.Contains("Try again", p.Do("wait 4"));

        p.Do("click bClose");
        Assert.Contains("textTask: 9", p.Shown);
        // Marking the level's time as used up, with daisies left, ends the level in a win.
        O_M_Console.timeGameplay = O_M_Console.timeLevel;
        Assert.Contains("menuLevel 99", p.Do("wait 2"));
    }

    [Fact]
    public void CaughtHoneyCountsDownADropStingsNoLifeLeftLosesTheTaskDoneWins()
    {
        using var p = MiniGame(5);
        // Runs until the task leaves 10, meaning one honey caught.
        Catch(p, "honey", () => Task(p.Shown) != "10");
        Assert.Equal("9", Task(p.Shown));
        // A sting sets manage_pause and removes the life3 icon.
        Catch(p, "drop", () => O_MiniGame5.count_life < 3);
        Assert.True(O_MiniGame5.manage_pause);
        Assert.Empty(Field(p.Shown, "life3"));

        // With one life, the next drop loses the level.
        O_MiniGame5.count_life = 1;
        Catch(p, "drop", () => !p.Shown.Contains("menuLevel 100"));
        Assert.Contains("menuLevel 87", p.Shown);
        Assert.Contains("Try again", p.Do("wait 4"));

        p.Do("click bClose");
        // Nine direct calls count the task down without catching, so little honey is left for the
        // win.
        for (int i = 0; i < 9; i++) O_MiniGame5.reduce_amountTask();
        Catch(p, "honey", () => !p.Shown.Contains("menuLevel 100"));
        Assert.Contains("menuLevel 99", p.Shown);
    }

    // The bee under the lowest piece named name, until done
    static void Catch(Play p, string name, System.Func<bool> done)
    {
        // Only the pointer moves; there is no click, so a catch depends on where the bee ends up.
        // Where there are no pieces the test waits 0.5 s, up to 80 commands in all.
        for (int i = 0; i < 80 && !done(); i++) {
            var pieces = Field(p.Shown, name);
            if (pieces.Length == 0) { p.Do("wait 0.5"); continue; }
            // Smallest y is the lowest on screen (mouse y 0 put the shield below). The bee goes 60
            // px under the piece, but never below 20.
            var (x, y) = pieces.OrderBy(d => d.y).First();
            p.Do($"mouse {x} {System.Math.Max(y - 60, 20)}");
        }
    }
}
