// Part 5: bonuses, magic devices and spells on the match level: level 2 gives bonuses and its devices are
// armed and used, the spells on a level that shows them; the rule of each effect and bonus.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BonusTests
{
    // From the start to Adventure level LEVEL, by a player whose Player.plist holds these values.
    static Play AtLevel(int level, Action atMenu = null)
    {
        var first = new Play();
        first.Do("wait 4", "click bClose", "wait 4", "type Ann", "key Return", "quit");
        string f = Path.Combine(first.Data, "Player_1_Ann", "Player.plist"), s = File.ReadAllText(f);
        foreach (var (key, v) in new[] { ("adventureCurrentLevel", level), ("adventureProgressLevels", level), ("adventureAmountLeaf", 100),
                ("adventureAmountClover", 100), ("adventureAmountFlower", 100), ("adventureAmountCouns", 20), ("amountMana", 100) })
            s = Regex.Replace(s, "(<key>" + key + @"</key>\s*<integer>)-?\d+", "${1}" + v);
        File.WriteAllText(f, s);
        var p = new Play(first.Data);
        p.Do("wait 4", "click bClose", "wait 4");
        atMenu?.Invoke();
        Assert.Contains("levelBeh 100", p.Do("click bAdventure", "click bRelax", "click bClose", "click bNext", "click bPlay", "wait 3"));
        p.Do("wait 8", "click");   // the level's tip
        return p;
    }

    static int Score(string s) => int.Parse(Regex.Match(s, @"score (\d+)").Groups[1].Value);

    // Arms with the button, uses on the cell: disarmed after, points for what went.
    static string Use(Play p, string button, int armed, string cell)
    {
        int score = Score(p.Do("click " + button));
        Assert.Contains("armed " + armed, p.Shown);
        var s = p.Do(cell);
        Assert.Contains("armed 0", s);
        Assert.True(Score(s) > score, button + "\n" + s);
        return s;
    }

    [Fact]
    public void Level2GivesBonusesAndTheDevicesAreArmedAndUsed()
    {
        using var p = AtLevel(2);
        Assert.Contains("b4", p.Shown);
        Assert.Contains("leaf 10, clover 100", Use(p, "bMagic1", 1, "cell 9 7"));   // its 2 yellow gems fly back to it
        Assert.Contains("blocks 3 hits left", p.Shown);                                 // the block in the 3 x 3
        Assert.Contains("clover 15", Use(p, "bMagic2", 2, "cell 9 4"));
        Assert.Contains("flower 0", Use(p, "bMagic3", 3, "cell 5 5"));
        EngineHost.SeedRandom(2);
        for (int i = 0; i < 30 && !Enumerable.Range(3, 5).Any(x => Enumerable.Range(1, 9).Any(y => O_Level.fieldDim2[x, y] is > 100 and not 104)); i++) {
            int x = 3 + i % 5, y = 2 + i / 5 % 7;
            p.Do(O_Level.fieldDim2[x, y] == O_Level.fieldDim2[x, y + 1] ? "cell " + x + " " + y : "wait 0.1");
        }
        Assert.Matches(@"row \d +( +\S+){0,4} +b[^4]", p.Shown);   // a generator column gave a bonus
    }

    [Fact]
    public void SpellsAreArmedWithManaAndUsedAndCoinsBuyMana()
    {
        using var p = AtLevel(45, () => {
            string app = Path.Combine(Path.GetTempPath(), "game-test-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(app + "/Load/Levels/Adventure");
            File.Copy(O_Menu.pathApplicationData + "/Load/Levels/Adventure/2.plist", app + "/Load/Levels/Adventure/45.plist");
            O_Menu.pathApplicationData = app;
        });
        Assert.Contains("mana 50", Use(p, "bSpell4", 14, "cell 9 5"));
        Assert.Contains("mana 20", Use(p, "bSpell3", 13, "cell 8 4"));
        Assert.Contains("mana 0", Use(p, "bSpell2", 12, "cell 10 7"));
        Assert.Contains("armed 0", p.Do("click bSpell1"));                   // too little mana
        Assert.Contains("mana 10, coins 10", p.Do("click bCoin", "click bSpell1"));
        Assert.Contains("mana 0", Use(p, "bSpell1", 11, "cell 4 2"));
    }
}
