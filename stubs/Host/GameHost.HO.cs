// The host standing in for the Unity player: its printout of the hidden-object level (game type 1): the hidden object the hint butterfly
// (Create.HintHO puts it at that object's place) is sitting on. The objects themselves are in "buttons".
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
