// Coins hidden in a mini-game; the last one found gives a medal
using UnityEngine;

public class Coins : MonoBehaviour {
    /// <summary>
    /// Set by each mini-game's Start and lowered only by Found. The message fires when the count
    /// goes from 1 to 0, so it shows once.
    /// </summary>
    public static int left;

    public static GameObject C_Coin(float x, float y) {
        GameObject coin = O_Level.C_FieldObject(0, 0, 3, 101);
        coin.name = "coin";
        coin.transform.parent = O_Gameplay.level.transform;
        coin.transform.localPosition = new Vector3(x, y, 0);
        coin.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        return coin;
    }

    public static void Found(GameObject coin) {
        Create.FlyOb2(coin, coin, O_M_Console.bCoin, 100);
        Destroy(coin);
        if (--left == 0) Create.ShortMessage(5, 0, 0, 0, 0);
    }

    /// <summary>
    /// Vector2.Distance drops z. The first coin within 0.4 is taken and the method returns, so at
    /// most one coin is found per call.
    /// </summary>
    public static void FoundNear(Vector3 p) {
        foreach (Transform c in O_Gameplay.level.transform)
            if (c.name == "coin" && Vector2.Distance(c.position, p) < 0.4f) {
                Found(c.gameObject);
                return;
            }
    }
}
