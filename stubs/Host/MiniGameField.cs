// Stand-in for the Unity player: a mini-game's pieces, each at the pointer pixels that point at it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public partial class GameHost
{
    void PrintMiniGame(StringBuilder sb)
    {
        var level = MiniGame();
        if (level == null) return;
        sb.Append("field:");
        foreach (var g in Shown(level).GroupBy(r => r.gameObject.name))
            sb.Append(' ').Append(g.Key).Append(' ').Append(string.Join(" ", g.Select(r => Pixels(r.transform.position))
                .Select(p => (int)System.Math.Round(p.x) + "," + (int)System.Math.Round(p.y)))).Append(';');
        sb.Append('\n');
    }

    // The clickable piece nearest those pixels, within half a unit (a blank piece is a unit square).
    static GameObject PieceAt(float x, float y)
    {
        var level = MiniGame();
        if (level == null) return null;
        // A piece is found when its renderer's position lies within half pixels on both axes,
        // nearest first, and not by a collider hit as in Unity; on a screen 768 pixels high, half
        // is 50.
        float half = UnityEngine.Screen.height / 15.36f;
        return Shown(level).Select(r => (go: r.gameObject, p: Pixels(r.transform.position)))
            .Where(t => EngineHost.IsClickable(t.go) && System.Math.Abs(t.p.x - x) <= half && System.Math.Abs(t.p.y - y) <= half)
            .OrderBy(t => Vector2.Distance(t.p, new Vector2(x, y))).Select(t => t.go).FirstOrDefault();
    }

    static GameObject MiniGame()
    {
        var level = O_Gameplay.level;
        return level != null && level.name.StartsWith("MiniGame") && Live(level) && O_Cursor.cursorTransform != null ? level : null;
    }

    static IEnumerable<Renderer> Shown(GameObject level) =>
        level.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled && r.gameObject != level && Live(r.gameObject)
            && r.transform.localScale.x != 0 && r.transform.localScale.y != 0);

    // O_Cursor.MoveCursor's mapping turned round.
    static Vector2 Pixels(Vector3 world)
    {
        Transform cursorParent = O_Cursor.cursorTransform.parent;
        float w = UnityEngine.Screen.width, h = UnityEngine.Screen.height, c = w / h * 3.84f;
        float x = world.x - cursorParent.position.x, y = world.y - cursorParent.position.y;
        return new Vector2((2 * c - x) / c * w / 2 - w / 2, y / 3.84f * h / 2 + h / 2);
    }
}
