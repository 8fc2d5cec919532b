// The match level (Adventure level 1 won, time-up on Action) and the field rules it rests on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchLevelTests
{
    // A piece with a like neighbour: beside a block or ice first, then a gem of the task (2).
    internal static string Pick()
    {
        int bx = 0, by = 0, best = -1;
        // Neighbours one cell beyond x 1 to 13 and y 1 to 9 are read, so the field arrays must
        // reach index 0, 14 and 10.
        for (int x = 1; x <= 13; x++)
            for (int y = 1; y <= 9; y++) {
                int t = O_Level.fieldDim2[x, y], same = 0, hits = 0;
                // Only plain pieces 1 to 9 with no ice over them can be clicked.
                if (t < 1 || t > 9 || O_Level.fieldDim3[x, y] != 0) continue;
                foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) }) {
                    if (O_Level.fieldDim2[nx, ny] == t && O_Level.fieldDim3[nx, ny] == 0) same++;
                    // Ice, or a field value above 100 (a block, such as 201), counts as something
                    // the click would hit.
                    if (O_Level.fieldDim3[nx, ny] != 0 || O_Level.fieldDim[nx, ny] > 100) hits++;
                }
                // Each hit is worth 10 and a gem of type 2 adds 5. Two hits beside a type-2 gem
                // give 25, which beats 10 for one hit beside another piece. A tie keeps the cell
                // found first.
                if (same > 0 && hits * 10 + (t == 2 ? 5 : 0) > best) { best = hits * 10 + (t == 2 ? 5 : 0); bx = x; by = y; }
            }
        // With no clickable pair on the field, this is "cell 0 0".
        return "cell " + bx + " " + by;
    }

    [Fact]
    public void Level1IsWonByClickingGroupsThenTheResultAndTheNextLevel()
    {
        using var p = Play.NewPlayer();
        // The seed fixes the field, so the picks below clear the same tasks on every run.
        EngineHost.SeedRandom(4);
        var s = p.Adventure();
        Assert.Contains("levelBeh 100", s);
        Assert.Contains("tasks: blocks 4 hits left, cells -, gem 2 x12", s);
        // There are at most 60 clicks, and the loop stops as soon as the level leaves levelBeh
        // 100.
        for (int i = 0; i < 60 && s.Contains("levelBeh 100"); i++) s = p.Do(Pick());
        Assert.Contains("blocks 0 hits left, cells -, gem 2 x0", s);
        Assert.Contains("tables: M_Console, M_LevelComplete", p.Do("wait 3"));
        s = p.Do("wait 4");
        Assert.Contains("menuLevel 92", s);
        Assert.Contains("textBlocksDestroyed2: 3", s);
        Assert.Contains("textEpisode: Level 1-1", s);
        Assert.Contains("textTotalScore2: " + Play.Plist(p.Data, "Player_1_Ann/Player.plist")["adventureScore"] + "\n", s);   // saved with the time bonus
        Assert.Contains("textTable: Episode 1, level 2.", p.Do("click bClose"));
    }

    [Fact]
    public void OnActionWaitingRunsTheTimeOutIntoTimeIsUp()
    {
        using var p = Play.NewPlayer();
        Assert.Contains("time left 88s", p.Adventure("bAction"));
        p.Do("wait 8", "click");   // the level's tip window stops the time until a click
        Assert.Contains("menuLevel 97", p.Do("wait 100"));
        Assert.Contains("bClose: Try again", p.Do("wait 5"));
        Assert.Contains("levelBeh 10 ", p.Do("click bClose"));
    }

    /// <summary>
    /// Rows are split by '|' and numbers by spaces. Row k goes to y = k and number k to x = k, both
    /// from 1, so "0 0|0 1" sets dim[2, 2] to 1. Cells not named keep their values.
    /// </summary>
    static void Grid(int[,] dim, string rows)
    {
        var r = rows.Split('|');
        for (int y = 1; y <= r.Length; y++) {
            var n = r[y - 1].Split(' ');
            for (int x = 1; x <= n.Length; x++) dim[x, y] = int.Parse(n[x - 1]);
        }
    }

    /// <summary>
    /// Column x from y 1 (the top) to y 4. A 0 is an empty cell.
    /// </summary>
    static string Col(int x) => string.Join(" ", Enumerable.Range(1, 4).Select(y => O_Level.fieldDim2[x, y]));

    // A level the editor's save (S_Level) writes and the game reads back; no generators, so nothing refills.
    [Fact]
    public void GroupsBlocksIceAndGravityOnALevelSavedAndReadBack()
    {
        using var p = Play.NewPlayer();
        O_Menu.pathApplicationData = Path.Combine(p.Data, "app");
        Directory.CreateDirectory(O_Menu.pathApplicationData + "/Load/Levels/Adventure");
        O_Gameplay.gameMode = "Adventure";
        O_Gameplay.currentLevel = 1;
        Grid(O_Level.fieldDim, "1 1 1 1 1|1 1 1 1 1|1 1 1 1 1|201 1 1 1 1");
        Grid(O_Level.fieldDim2, "3 1 2 2 4|2 1 3 3 1|2 4 1 3 2|0 2 2 1 1");
        Grid(O_Level.fieldDim3, "0 0 0 0 0|0 0 0 0 1");
        O_Level.timeLevel = 77; O_Level.taskLevel1 = 1; O_Level.taskLevel3_2_Tip = 4; O_Level.taskLevel3_2 = 30;
        O_Level.permitPiece[2] = true; O_Level.permitBonus[12] = true; O_Level.youNeedBonus2 = 1.5f;
        O_Gameplay.tipTipsOnThisLevel = 5;
        // These copies are taken before saving, because the arrays are cleared below and compared
        // after the level is read back.
        var saved = new[] { O_Level.fieldDim, O_Level.fieldDim2, O_Level.fieldDim3 }.Select(d => (int[,])d.Clone()).ToArray();
        O_Level.S_Level();
        // Everything is cleared so that the values checked after Adventure can only come from the
        // saved file.
        foreach (var d in new[] { O_Level.fieldDim, O_Level.fieldDim2, O_Level.fieldDim3 }) Array.Clear(d);
        O_Level.timeLevel = O_Level.taskLevel1 = 0; O_Level.taskLevel3_2 = 0; O_Level.permitPiece[2] = false; O_Gameplay.tipTipsOnThisLevel = 0;

        Assert.Contains("levelBeh 100", p.Adventure());
        Assert.Equal(saved, new[] { O_Level.fieldDim, O_Level.fieldDim2, O_Level.fieldDim3 });
        Assert.Equal((77, 1, 4f, 30f, 1.5f, 5f), (O_Level.timeLevel, O_Level.taskLevel1, O_Level.taskLevel3_2_Tip,
            O_Level.taskLevel3_2, O_Level.youNeedBonus2, O_Gameplay.tipTipsOnThisLevel));
        Assert.Equal(new[] { 2 }, Enumerable.Range(1, 9).Where(k => O_Level.permitPiece[k]));
        Assert.Equal(new[] { 12 }, Enumerable.Range(1, 12).Where(k => O_Level.permitBonus[k]));

        // The miss also shows in accuracyAmateurTrophy7, which becomes 1.
        Assert.Contains("score 0", p.Do("cell 1 1"));                 // a lone piece: a miss
        Assert.Equal((3, 1), (O_Level.fieldDim2[1, 1], O_Gameplay.accuracyAmateurTrophy7));
        p.Do("cell 5 2");                                               // under ice: can't be clicked
        Assert.Equal((1, 1), (O_Level.fieldDim2[5, 2], O_Gameplay.accuracyAmateurTrophy7));
        Assert.Contains("score 40", p.Do("cell 4 4"));                // a pair goes, the column above falls,
        Assert.Equal(("0 2 3 3", "4 1 0 2"), (Col(4), Col(5)));         // not the piece under ice
        p.Do("cell 2 4");                                               // beside the block: one hit of two
        // The block 201 becomes 202 after its first hit, and the pieces above the pair fall into
        // column 2.
        Assert.Equal((202, 1f, "0 1 1 4"), (O_Level.fieldDim[1, 4], O_Level.amountBlock, Col(2)));
        p.Do("cell 1 3");                                               // the second hit breaks it: a cell to fall into
        Assert.Equal((1, 0f, 1f, "0 0 0 3"), (O_Level.fieldDim[1, 4], O_Level.amountBlock, O_M_LevelResult.blocksDestroyed, Col(1)));
        p.Do("cell 4 2");                                               // beside the ice: it breaks, its piece falls
        Assert.Equal((0, "0 4 1 2"), (O_Level.fieldDim3[5, 2], Col(5)));
    }
}
