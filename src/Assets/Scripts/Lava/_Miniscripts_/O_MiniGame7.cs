// O_MiniGame7: the "Church" mini-game (snow queen's friend, gameType 8). Its behaviour comes with part 8;
// its callers use no member of it.
using UnityEngine;

public class O_MiniGame7 : MonoBehaviour
{
}
