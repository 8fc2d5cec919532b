// O_MiniGame6: the "PK" mini-game (master of snowflakes, gameType 7). Its behaviour comes with part 8;
// its callers use no member of it.
using UnityEngine;

public class O_MiniGame6 : MonoBehaviour
{
}
