// O_MiniGame1: the "Trap" mini-game (liberator of butterflies, gameType 11). Its behaviour comes with part 8;
// its callers use no member of it.
using UnityEngine;

public class O_MiniGame1 : MonoBehaviour
{
}
