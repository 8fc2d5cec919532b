// Mini-game 2: pick the flower like the sample
using System.Collections;
using UnityEngine;

public class O_MiniGame2 : MonoBehaviour
{
    /// <summary>
    /// Pause flags shared by Update. newstab follows a right pick and lasts 2 s; breakstab follows
    /// a wrong pick and lasts 4 s. Start resets both, since static values outlive the scene.
    /// </summary>
    public static bool breakstab;
    public static float startbreakstab;
    public static bool newstab;
    public static float startnewstab;

    int setsLeft;
    int amountFlowers;
    int misses;
    /// <summary>
    /// coinSets is how many of the coming sets still give a coin. coinSet marks whether the current
    /// set does.
    /// </summary>
    int coinSets;
    bool coinSet;
    GameObject textTask;
    /// <summary>
    /// Indexed by flower type 1 to 5, so slot 0 is never filled.
    /// </summary>
    Material[] mats = new Material[6];

    void Start()
    {
        Hashtable levelHash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
        setsLeft = (int)levelHash["sets"];
        amountFlowers = (int)levelHash["flowers"];
        Coins.left = coinSets = (int)levelHash["coins"];

        breakstab = false;
        newstab = false;
        for (int i = 1; i <= 5; i++)
            mats[i] = Resources.Load("MG/flower" + i, typeof(Material)) as Material;
        textTask = transform.Find("textTask").gameObject;
        NewSet();
    }

    void Update()
    {
        if (O_Menu.menuLevel != 100 || O_Menu.tipsHave || O_Gameplay.endLevel)
            return;

        // The old set is gone
        if (newstab && Time.time - startnewstab > 2)
        {
            newstab = false;
            if (setsLeft == 0)
            {
                if (misses == 0) Create.ShortMessage(6, 0, 0, 0, 0);
                O_LevelHO.Won();
                return;
            }
            NewSet();
        }
        // A wrong pick deals a new set after 4 s without lowering setsLeft, so the player must try
        // again.
        if (breakstab && Time.time - startbreakstab > 4)
        {
            breakstab = false;
            NewSet();
        }

        // Clicks are ignored during either pause.
        if (newstab || breakstab || !O_Cursor.globalClickedObject)
            return;
        O_Flower flower = O_Cursor.globalClickedObject.GetComponent<O_Flower>();
        if (flower == null || !flower.isEnable)
            return;
        // Cleared only once the click is accepted, so it is not handled again next frame.
        O_Cursor.globalClickedObject = null;

        if (flower.isTarget)
        {
            newstab = true;
            startnewstab = Time.time;
            setsLeft--;
            // The coin is created at the picked flower and found at once. This gives the fly-off
            // and the count without a separate click.
            if (coinSet) Coins.Found(Coins.C_Coin(flower.transform.localPosition.x, flower.transform.localPosition.y));
            O_Gameplay.playerScoreTemp += 100;
            O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
        }
        else
        {
            breakstab = true;
            startbreakstab = Time.time;
            misses++;
            O_Audio.soundSource.PlayOneShot(O_Audio.wood);
        }
        Utilites.U_Text(textTask, "" + setsLeft);
    }

    // Flowers of different types, the sample above
    void NewSet()
    {
        // Post-decrement: with 2 coins, the first two sets have coinSet true and later sets false.
        coinSet = coinSets-- > 0;
        int[] types = { 1, 2, 3, 4, 5 };
        // Fisher-Yates shuffle of the five types. The first amountFlowers entries are used, so a
        // set has no repeated type; amountFlowers must be at most 5.
        for (int i = 0; i < 5; i++)
        {
            int j = Random.Range(i, 5);
            int t = types[i];
            types[i] = types[j];
            types[j] = t;
        }
        int target = Random.Range(0, amountFlowers);
        for (int i = 0; i < amountFlowers; i++)
        {
            // Centred row 1.6 apart. With 3 flowers, (i - 1) * 1.6 gives x = -1.6, 0 and 1.6.
            O_Flower flower = C_Flower(types[i], (i - (amountFlowers - 1) / 2.0f) * 1.6f, -1);
            flower.isTarget = i == target;
            flower.gameObject.AddComponent("BoxCollider");
        }
        // The sample above the row has no collider added and isTarget stays false.
        C_Flower(types[target], 0, 1.8f);
        Utilites.U_Text(textTask, "" + setsLeft);
    }

    O_Flower C_Flower(int type, float x, float y)
    {
        GameObject go = Instantiate(res.plane) as GameObject;
        go.transform.parent = transform;
        go.SetActiveRecursively(true);
        go.name = "flower" + type;
        go.renderer.material = mats[type];
        // Created at zero scale. anchorPos keeps the placed position for O_Flower.
        go.transform.localScale = Vector3.zero;
        go.transform.localPosition = new Vector3(x, y, -1);

        go.AddComponent("O_Flower");
        O_Flower flower = go.GetComponent("O_Flower") as O_Flower;
        flower.anchorPos = go.transform.localPosition;
        return flower;
    }
}
