// The hidden-object level (Adventure level 5, game type 1): finding, a wrong click, the hint, the win.
using System.Linq;
using UnityEngine;
using Xunit;

public class HiddenObjectTests
{
    // From the start to Adventure level 5, by a player whose Player.plist is at level 5.
    static Play AtLevel5()
    {
        var p = Play.AtLevel(5);
        p.Adventure();
        return p;
    }

    [Fact]
    public void LevelIsPlayedByNameWithTheHintToTheRelaxScreen()
    {
        using var p = AtLevel5();
        Assert.Contains("Objects left: 5", p.Shown);
        Assert.Contains("hint: the butterfly is on HO1_1", p.Do("click bHintGold"));
        // Each needed object lowers the count by one: after HO1_1 to HO1_i are found, 5 - i are
        // left, so 1 after HO1_4.
        for (int i = 1; i <= 4; i++) Assert.Contains("Objects left: " + (5 - i), p.Do("click HO1_" + i));
        var relax = p.Do("click HO1_5");
        Assert.Contains("menuLevel 93", relax);
        Assert.Equal(500, (int)Play.Plist(p.Data, "Player_1_Ann/Player.plist")["adventureScore"]);   // the last object's 100 too
        Assert.Contains("Click anywhere to continue", relax);
        Assert.Contains("Episode 1, level 6.", p.Do("click"));
    }

    [Fact]
    public void OnlyANeededObjectCountsAndItsFlowerWakes()
    {
        using var p = AtLevel5();
        // HO-1_6 is not a needed object, and a click on bare ground is not one either, so neither
        // changes the count or ends the level.
        Assert.Contains("Objects left: 5", p.Do("click HO-1_6", "mouse 5 5", "click"));
        Assert.False(O_Gameplay.endLevel);

        var flowers = O_Gameplay.level.GetComponentsInChildren(typeof(O_HO_Flower)).Cast<O_HO_Flower>().ToArray();
        Assert.Equal(2, flowers.Length);   // behind HO1_1 (tip 2) and HO1_5 (tip 84)
        Assert.All(flowers, f => Assert.Equal(-10, f.levelBeh));
        Assert.Equal(1f, blackHole.alpha);

        var found = p.Do("click HO1_1", "click HO1_4");
        Assert.Contains("Objects left: 3", found);
        // A found object is no longer printed on the screen.
        Assert.DoesNotContain("HO1_1", found);
        Assert.Equal(2, O_Gameplay.level.transform.Cast<Transform>().Count(t => t.name == "HO_Founded"));
        Assert.Equal(new[] { 1, 3 }, flowers.Select(f => f.tip).OrderBy(t => t));
        // Only the flower behind a found object leaves its resting levelBeh of -10.
        Assert.NotEqual(-10, flowers.Single(f => f.tip == 1).levelBeh);
        Assert.Equal(-10, flowers.Single(f => f.tip == 3).levelBeh);
        Assert.Equal(0.95f, blackHole.alpha, 3);   // the candle (tip 75) lit
    }
}
