// Stand-in for the Unity player: a match level's `cell` command and field printout (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public partial class GameHost
{
    string Cell(string arg)
    {
        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int button = xy.Length == 3 && xy[2] == "right" ? 1 : 0;
        if (xy.Length != 2 + button || !int.TryParse(xy[0], out int x) || !int.TryParse(xy[1], out int y)) return "usage: cell X Y [right]";
        var cell = LiveLevel() ? O_Level.level.GetComponentsInChildren(typeof(O_FieldPlane)).Cast<O_FieldPlane>()
            .FirstOrDefault(f => f.ix == x && f.iy == y && EngineHost.IsClickable(f.gameObject)) : null;
        if (cell == null) return "no field cell " + x + " " + y;
        EngineHost.Pointed = cell.gameObject;
        Click(button);
        return null;
    }

    static bool LiveLevel() => O_Gameplay.gameType == 0 && O_Level.level != null && Live(O_Level.level);

    // One token a cell (see README).
    void PrintField(StringBuilder sb)
    {
        if (!LiveLevel()) return;
        sb.Append("field:   ").Append(string.Concat(Enumerable.Range(1, O_Level.W).Select(x => x.ToString().PadRight(4))).TrimEnd()).Append('\n');
        for (int y = 1; y <= O_Level.H; y++) {
            sb.Append("  row ").Append(y.ToString().PadRight(3));
            for (int x = 1; x <= O_Level.W; x++) {
                int c = O_Level.fieldDim[x, y], p = O_Level.fieldDim2[x, y];
                string t = c == 0 ? "" : c == 3 || c == 4 || c == 17 || c == 24 || c == 25 || c == 26 || c == 29 || c == 30 ? "v"
                    : c > 100 && (c < 500 || c > 599) ? "#" + (int)O_Level.SetTipBlocks(c).y
                    : p >= 700 ? "A" : p > 100 ? "b" + (p - 100) : p > 0 ? "" + p : c == 1 || c > 500 ? "." : "o";
                if (O_Level.fieldDim3[x, y] != 0) t += "*";
                if (c > 500 && c < 600) t += "c";
                sb.Append(t.PadRight(4));
            }
            sb.Length = sb.ToString().TrimEnd(' ').Length;
            sb.Append('\n');
        }
        string Task(float tip, float left) => tip > 0 ? ", gem " + tip + " x" + left : "";
        sb.Append(string.Format(CultureInfo.InvariantCulture, "levelBeh {0}  time left {1:0}s  score {2:0}  tasks: blocks {3}, cells {4}{5}{6}{7}\n",
            O_Level.levelBeh, O_M_Console.timeLevel - O_M_Console.timeGameplay, O_Gameplay.playerScoreTemp,
            O_Level.taskLevel1 == 1 ? O_Level.amountBlock + " hits left" : "-",
            O_Level.taskLevel2 == 1 ? O_Level.fieldDim.Cast<int>().Count(c => c > 500 && c < 600) + " left" : "-",
            Task(O_Level.taskLevel3_1_Tip, O_Level.taskLevel3_1), Task(O_Level.taskLevel3_2_Tip, O_Level.taskLevel3_2),
            Task(O_Level.taskLevel3_3_Tip, O_Level.taskLevel3_3)));
        sb.Append(string.Format("magic: leaf {0}, clover {1}, flower {2}, mana {3}, coins {4}, armed {5}{6}\n", O_Gameplay.amountLeaf,
            O_Gameplay.amountClover, O_Gameplay.amountFlower, O_Gameplay.amountMana, O_Gameplay.amountCouns,
            O_Gameplay.cursorMagicDeviceTip, O_Gameplay.timeFreeze ? ", time stopped" : ""));
        var helper = O_Gameplay.editor != null && Live(O_Gameplay.editor) ? O_Gameplay.editor.GetComponent<O_Editor>().editorHelper : null;
        if (helper != null && Live(helper))
            sb.Append(string.Format(CultureInfo.InvariantCulture, "editor: {0}, tile {1}, helper at {2:0.0} {3:0.0}\n",
                new[] { "Field", "Bonuses", "", "Blocks", "Pieces", "Ice" }[O_Editor.editorMode], O_Editor.currentGTip,
                helper.transform.position.x, helper.transform.position.y));
    }
}
