// Stand-in for the Unity player: a hidden-object level's printout, the object the hint butterfly sits on.
using System.Text;
using UnityEngine;

public partial class GameHost
{
    void PrintHint(StringBuilder sb)
    {
        if (O_Gameplay.gameType != 1 || O_Gameplay.level == null || !Live(O_Gameplay.level)) return;
        foreach (Transform b in O_Gameplay.level.transform)
            if (b.name == "_Butterfly_Hint")
                foreach (Transform o in O_Gameplay.level.transform)
                    if (o.name.StartsWith("HO1") && o.localPosition.x == b.localPosition.x && o.localPosition.y == b.localPosition.y)
                        sb.Append("hint: the butterfly is on ").Append(o.name).Append('\n');
    }
}
