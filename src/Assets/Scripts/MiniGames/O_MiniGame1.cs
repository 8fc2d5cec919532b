// Mini-game 1: free the butterflies from the trap
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class O_MiniGame1 : MonoBehaviour
{
    /// <summary>
    /// Butterflies still to free. A click counts only if it hits an object in this list.
    /// </summary>
    List<GameObject> trapped = new List<GameObject>();
    /// <summary>
    /// Counts presses that hit nothing. Any such press costs the medal.
    /// </summary>
    int wrong;

    void Start()
    {
        Hashtable hash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
        GameObject but = transform.Find("butterfly").gameObject;
        but.renderer.enabled = false;
        for (int i = 0; i < (int)hash["amount"]; i++)
        {
            GameObject b = (GameObject)Instantiate(but);
            b.name = "butterfly";
            b.transform.parent = transform;
            // Five to a row, 1.2 apart. For example, i = 7 gives x = -2.4 + 2 * 1.2 = 0 and y =
            // 0.6 - 1 * 1.2 = -0.6.
            b.transform.localPosition = new Vector3(-2.4f + i % 5 * 1.2f, 0.6f - i / 5 * 1.2f, 0);
            b.renderer.enabled = true;
            b.AddComponent("BoxCollider");
            trapped.Add(b);
        }
        Coins.left = (int)hash["coins"];
        // Coins take the next slots of the same grid after the butterflies. With 7 butterflies and
        // 2 coins, they go in slots 7 and 8.
        for (int i = trapped.Count; i < trapped.Count + Coins.left; i++)
            Coins.C_Coin(-2.4f + i % 5 * 1.2f, 0.6f - i / 5 * 1.2f).AddComponent("BoxCollider");
    }

    void Update()
    {
        if (O_Menu.menuLevel != 100 || O_Menu.tipsHave || O_Gameplay.endLevel || !Input.GetMouseButtonDown(0))
            return;

        GameObject b = O_Cursor.globalPickedObject;
        if (b == null)
        {
            wrong++;
            O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
        }
        // A coin is not in trapped, so after being found it falls through to the return below.
        if (b != null && b.name == "coin")
            Coins.Found(b);
        if (b == null || !trapped.Contains(b))
            return;

        // Free it
        trapped.Remove(b);
        Create.flyButterfly(b.transform.localPosition.x, b.transform.localPosition.y, Random.Range(0f, 360f), b);
        Destroy(b);
        O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
        O_Gameplay.playerScoreTemp += 100;
        // Clearing the clicked object keeps it from being handled again next frame.
        O_Cursor.globalClickedObject = null;

        if (trapped.Count == 0)
        {
            // The medal needs no empty presses. Wrong only counts presses where nothing was
            // picked.
            if (wrong == 0)
                Create.ShortMessage(6, 0, 0, 0, 0);
            O_LevelHO.Won();
        }
    }
}
