// O_MiniGame4: the "Old Well" mini-game (defender of daisies, gameType 5). Its behaviour comes with part 7;
// for now it holds only the members its callers use.
using UnityEngine;

public class O_MiniGame4 : MonoBehaviour
{
    public static Vector2[] shields_pos = new Vector2[4];       // [0] centre of the flower bed, [1..3] the shields
    public static Vector3[] flowers_pos = new Vector3[9];       // the nine daisies, zero once lost
    public static GameObject[] flowers_obj = new GameObject[9];
    public static int frowers_left;

    public void fire(Vector3 burn_position, Vector3 direction)
    {
    }
}
