// O_MiniGame2: the "Tavern" mini-game (flower magic, gameType 9). Its behaviour comes with part 7;
// for now it holds only the members its callers use.
using UnityEngine;

public class O_MiniGame2 : MonoBehaviour
{
    public static bool breakstab;
    public static float startbreakstab;
    public static bool newstab;
    public static float startnewstab;
}
