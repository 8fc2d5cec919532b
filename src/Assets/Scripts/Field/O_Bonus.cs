// O_Bonus: a bonus on the match field (and the dagger and wind movers), with the effects of the magic
// devices and spells. Its behaviour comes with part 5 (bonuses and effects); for now it holds only the
// members its callers use.
using UnityEngine;

public class O_Bonus : MonoBehaviour
{

    public int tip, ix, iy;
    public int levelBehaviour = 0;

    public static void Effect_Bomb(GameObject creator, string kind)
    {
    }

    public static void Effect_Clover(GameObject creator, int ix, int iy, int tip)
    {
    }

    public static void Effect_Rainbow(GameObject creator, int pieceTip, string kind)
    {
    }

    public static void Effect_Torch(GameObject creator, int ix, int iy)
    {
    }

    public static void Effect_Wind(int ix, int iy)
    {
    }

    public static void Effect_Lighting(GameObject creator, int ix, int iy)
    {
    }

    public static void Effect_MagicStick(int ix, int iy)
    {
    }
}
