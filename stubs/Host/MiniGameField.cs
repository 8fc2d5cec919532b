// The host standing in for the Unity player: what a mini-game level shows (part 7). Its visible pieces by name,
// each at the pointer position that points at it (for `mouse X Y`): O_Cursor.MoveCursor's mapping turned round.
using System.Linq;
using System.Text;
using UnityEngine;

public partial class GameHost
{
    void PrintMiniGame(StringBuilder sb)
    {
        var level = O_Gameplay.level;
        if (level == null || !level.name.StartsWith("MiniGame") || !Live(level) || O_Cursor.cursorTransform == null) return;
        var shown = level.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled && r.gameObject != level && Live(r.gameObject)
            && r.transform.localScale.x != 0 && r.transform.localScale.y != 0);
        sb.Append("field:");
        foreach (var g in shown.GroupBy(r => r.gameObject.name))
            sb.Append(' ').Append(g.Key).Append(' ').Append(string.Join(" ", g.Select(r => Pixels(r.transform.position)))).Append(';');
        sb.Append('\n');
    }

    static string Pixels(Vector3 world)
    {
        Transform cursorParent = O_Cursor.cursorTransform.parent;
        float w = UnityEngine.Screen.width, h = UnityEngine.Screen.height, c = w / h * 3.84f;
        float x = world.x - cursorParent.position.x, y = world.y - cursorParent.position.y;
        return (int)System.Math.Round((2 * c - x) / c * w / 2 - w / 2) + "," + (int)System.Math.Round(y / 3.84f * h / 2 + h / 2);
    }
}
