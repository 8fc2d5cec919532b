// O_MiniGame3: the "Bath" mini-game (lucky clover, gameType 4). Its behaviour comes with part 7;
// for now it holds only the members its callers use.
using UnityEngine;

public class O_MiniGame3 : MonoBehaviour {

    public static int levelBeh;
}
