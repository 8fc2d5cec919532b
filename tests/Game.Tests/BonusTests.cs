// Bonuses, magic devices and spells on the match level: level 2 gives bonuses and its devices are
// armed and used, the spells on a level that shows them; the rule of each effect and bonus.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BonusTests
{
    // From the start to Adventure level LEVEL (its tip closed), by a player with devices, coins and mana;
    // atMenu runs at the main menu.
    static Play AtLevel(int level, Action<string> atMenu = null)
    {
        var p = Play.AtLevel(level, ("adventureAmountLeaf", 100), ("adventureAmountClover", 100), ("adventureAmountFlower", 100),
                             ("adventureAmountCouns", 20), ("amountMana", 100));
        atMenu?.Invoke(p.Data);
        Assert.Contains("levelBeh 100", p.Adventure());
        p.Do("wait 8", "click");   // the level's tip
        // A fixed seed makes the pieces that fall in later repeat from run to run, so the tests
        // can name exact cells and counts.
        EngineHost.SeedRandom(2);
        return p;
    }

    /// <summary>
    /// Reads the first "score N" on the screen; with none shown, the empty group makes int.Parse
    /// throw.
    /// </summary>
    static int Score(string s) => int.Parse(Regex.Match(s, @"score (\d+)").Groups[1].Value);

    // Arms with the button, uses on the cell: disarmed after, points for what went.
    static string Use(Play p, string button, int armed, string cell)
    {
        int score = Score(p.Do("click " + button));
        Assert.Contains("armed " + armed, p.Shown);
        var s = p.Do(cell);
        Assert.Contains("armed 0", s);
        // Strictly greater, so a use that removes nothing fails here.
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
        // Up to 30 tries. Each one clicks a cell that matches the one below it, or else waits. It
        // stops early once columns 3 to 7 hold a value over 100 other than 104, matching the b[^4]
        // check below. For example, i = 7 gives x = 3 + 2 = 5 and y = 2 + 1 = 3.
        for (int i = 0; i < 30 && !Enumerable.Range(3, 5).Any(x => Enumerable.Range(1, 9).Any(y => O_Level.fieldDim2[x, y] is > 100 and not 104)); i++) {
            int x = 3 + i % 5, y = 2 + i / 5 % 7;
            p.Do(O_Level.fieldDim2[x, y] == O_Level.fieldDim2[x, y + 1] ? "cell " + x + " " + y : "wait 0.1");
        }
        Assert.Matches(@"row \d +( +\S+){0,4} +b[^4]", p.Shown);   // a generator column gave a bonus
    }

    [Fact]
    public void FreeingArtifact701GivesTheLeafDevice()
    {
        using var p = AtLevel(3, _ => Player.adventureAmountLeaf = -1);   // a new player's leaf
        Assert.Contains("leaf -1,", p.Shown);
        for (int i = 0; i < 2; i++) {                                       // the ice on the artifact's cell, then the rest
            O_Bonus.Blow((x, y) => x is 6 or 7 && y is 3 or 4);
            p.Do("wait 1");
        }
        var s = p.Do("wait 3");
        Assert.Contains("leaf 10,", s);
        Assert.Contains("bMagic1", s);
    }

    [Fact]
    public void SpellsAreArmedWithManaAndUsedAndCoinsBuyMana()
    {
        using var p = AtLevel(45, data => {   // level 2's file as 45, a level that shows all the spells
            string app = Path.Combine(data, "app");
            Directory.CreateDirectory(app + "/Load/Levels/Adventure");
            // The copy reads from the old data path, so it has to happen before the path is
            // switched to the copy.
            File.Copy(O_Menu.pathApplicationData + "/Load/Levels/Adventure/2.plist", app + "/Load/Levels/Adventure/45.plist");
            O_Menu.pathApplicationData = app;
        });
        Assert.Contains("mana 100, coins 20, armed 5", p.Do("click bCoin", "click bSpell4"));   // mana full: no coins taken
        p.Do("click bCoin");
        // The spells cost 50, 30, 20 and 10 mana, so the 100 mana comes down to 50, then 20, then
        // 0.
        Assert.Contains("mana 50", Use(p, "bSpell4", 14, "cell 9 5"));
        Assert.Contains("mana 20", Use(p, "bSpell3", 13, "cell 8 4"));
        Assert.Contains("mana 0", Use(p, "bSpell2", 12, "cell 10 7"));
        Assert.Contains("armed 0", p.Do("click bSpell1"));                   // too little mana
        // One coin click buys 10 mana for 10 coins: mana 0 becomes 10 and coins 20 become 10.
        Assert.Contains("mana 10, coins 10", p.Do("click bCoin", "click bSpell1"));
        Assert.Contains("mana 0", Use(p, "bSpell1", 11, "cell 4 2"));
    }

    /// <summary>
    /// Side neighbours differ by 1 mod 4 and upper and lower neighbours by 2, so the field never
    /// holds a match of its own. For example, Tip(1, 1) = 4, Tip(2, 1) = 1 and Tip(1, 2) = 2.
    /// </summary>
    static int Tip(int x, int y) => 1 + (x + 2 * y) % 4;   // no two alike touch

    // Level 1 made of 13 x 9 cells where nothing falls or refills (cell 2), pieces Tip, a two-hit block at (5, 4),
    // ice at (7, 6), (6, 5) left empty; a task for a gem that isn't there keeps it playing.
    static Play Field()
    {
        var p = Play.NewPlayer();
        O_Menu.pathApplicationData = Path.Combine(p.Data, "app");
        Directory.CreateDirectory(O_Menu.pathApplicationData + "/Load/Levels/Adventure");
        O_Gameplay.gameMode = "Adventure";
        O_Gameplay.currentLevel = 1;
        for (int x = 1; x <= 13; x++)
            for (int y = 1; y <= 9; y++) { O_Level.fieldDim[x, y] = 2; O_Level.fieldDim2[x, y] = Tip(x, y); }
        O_Level.fieldDim[5, 4] = 201; O_Level.fieldDim2[5, 4] = O_Level.fieldDim2[6, 5] = 0; O_Level.fieldDim3[7, 6] = 1;
        // Tip 9 never appears on the field, so the gem task cannot finish and the level stays in
        // play for the whole run.
        O_Level.timeLevel = 300; O_Level.taskLevel3_1_Tip = 9; O_Level.taskLevel3_1 = 99;
        O_Level.S_Level();
        Assert.Contains("levelBeh 100", p.Adventure());
        return p;
    }

    static void Refill(bool cell65)
    {
        for (int x = 1; x <= 13; x++)
            for (int y = 1; y <= 9; y++)
                if (O_Level.fieldDim2[x, y] == 0 && O_Level.fieldDim[x, y] == 2 && (cell65 || x != 6 || y != 5)) Create.Piece(x, y, Tip(x, y));
    }

    /// <summary>
    /// Rows y = 1 to 9 are joined by '|'. A cell that is not 2 shows '#', a cell in gone shows 'x',
    /// and any other cell shows '.'.
    /// </summary>
    static string Mask(Func<int, int, bool> gone) => string.Join("|", Enumerable.Range(1, 9).Select(y =>
        string.Concat(Enumerable.Range(1, 13).Select(x => O_Level.fieldDim[x, y] != 2 ? '#' : gone(x, y) ? 'x' : '.'))));

    static string Gone() => Mask((x, y) => O_Level.fieldDim2[x, y] == 0);

    [Fact]
    public void EachEffectTakesItsCells()
    {
        using var p = Field();
        var c = O_Level.level.GetComponentsInChildren(typeof(O_FieldPlane)).Cast<O_FieldPlane>().First(f => f.ix == 6 && f.iy == 5).gameObject;
        var cases = new (Action use, Func<int, int, bool> cells)[] {
            (() => O_Bonus.Effect_Bomb(c, "Leaf"), (x, y) => Math.Abs(x - 6) <= 1 && Math.Abs(y - 5) <= 1),
            (() => O_Bonus.Effect_Clover(c, 6, 5, 1), (x, y) => x == 6 || y == 5),
            (() => O_Bonus.Effect_Rainbow(c, 3, "Flower"), (x, y) => Tip(x, y) == 3),
            (() => O_Bonus.Effect_Torch(c, 6, 5), (x, y) => x == 6 && y == 5),
            (() => O_Bonus.Effect_Wind(6, 5), (x, y) => y == 5),
            (() => O_Bonus.Effect_Lighting(c, 6, 5), (x, y) => x == 6),
            (() => O_Bonus.Effect_MagicStick(6, 5), (x, y) => x + y == 11),   // the dagger from (11, 0) down-left
        };
        foreach (var (use, cells) in cases) {
            Refill(true);
            use();
            p.Do("wait 1.5");
            Assert.Equal(Mask(cells), Gone());
            // The bomb's 3 x 3 around (6, 5) reaches (5, 4) and (7, 6): the block goes from 201 to
            // 202 and the ice from 1 to 0.
            if (cases[0].use == use) Assert.Equal((202, 0), (O_Level.fieldDim[5, 4], O_Level.fieldDim3[7, 6]));   // block and ice hit
        }
    }

    [Fact]
    public void BonusesGoOffByTheirKind()
    {
        using var p = Field();
        var cases = new (int tip, Func<int, int, bool> cells)[] {
            (102, (x, y) => Math.Abs(x - 6) <= 1 && Math.Abs(y - 5) <= 1), (103, (x, y) => y == 5), (104, (x, y) => y == 5),
            (105, (x, y) => x == 6), (107, (x, y) => x == 6), (106, null), (101, (x, y) => x == 6 && y == 5),
            (109, (x, y) => x == 6 && y == 5),
        };
        foreach (var (tip, cells) in cases) {
            Refill(false);
            O_Level.C_Bonus(6, 5, tip);
            // Counted before the click. Only tips 1 to 9 count, so empty cells are left out, and a
            // tie goes to the lower tip because the ordering is stable.
            int most = Enumerable.Range(1, 9).OrderByDescending(t => O_Level.fieldDim2.Cast<int>().Count(v => v == t)).First();
            p.Do("cell 6 5", "wait 1.5");
            Assert.Equal(Mask(cells ?? ((x, y) => Tip(x, y) == most || x == 6 && y == 5)), Gone());
        }
        Assert.Contains("coins 2,", p.Shown);
        Refill(false);
        O_Level.C_Bonus(6, 5, 105);                         // a bonus an effect reaches goes off too
        O_Level.C_Bonus(6, 8, 104);
        p.Do("cell 6 5", "wait 2");
        // Bonus 105 clears column 6 and so reaches the 104 at (6, 8), which then clears row 8.
        Assert.Equal(Mask((x, y) => x == 6 || y == 8), Gone());
        Refill(false);
        O_Level.C_Bonus(6, 5, 108);                         // the hourglass: the time stands 10 s, +10 mana
        var s = p.Do("cell 6 5", "wait 5");
        Assert.Matches(@"leaf -1, clover \d+, flower -1, mana 10, coins 2, armed 0, time stopped", s);   // the clover gave its device
        string Time(string screen) => Regex.Match(screen, @"time left \d+").Value;
        // The time stands for 10 s. It is unchanged 8 s in (5 + 3) and has moved again by 10 s (5
        // + 3 + 2).
        Assert.Equal(Time(s), Time(p.Do("wait 3")));
        Assert.NotEqual(Time(s), Time(p.Do("wait 2")));
    }

    [Fact]
    public void ABigGroupScoresMoreAndItsGemsChargeTheirDevice()
    {
        using var p = Field();
        O_Bonus.Blow((x, y) => y >= 8);
        p.Do("wait 0.5");
        for (int x = 1; x <= 8; x++) Create.Piece(x, 9, 3);
        O_Gameplay.amountLeaf = 0;
        // Read after the blown pieces are scored, so only the group's points go into the
        // difference.
        int score = Score(p.Do("wait 0.5"));
        var s = p.Do("cell 1 9", "wait 1");
        // The 8 gems add 10 × 8 × 8 + 200 = 840 points.
        Assert.Equal(score + 10 * 8 * 8 + 200, Score(s));
        Assert.Contains("leaf 40,", s);
    }
}
