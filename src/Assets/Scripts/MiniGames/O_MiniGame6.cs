// Mini-game 6: catch the falling snowflakes
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class O_MiniGame6 : MonoBehaviour
{
    /// <summary>
    /// Snowflakes still to catch; the game is won when a catch brings it to 0.
    /// </summary>
    int amount;
    int missed;
    protected int wrong;
    protected Hashtable hash;
    /// <summary>
    /// Cycled in order for spawning. A subclass may replace it in Awake, which runs before Start.
    /// </summary>
    protected string[] kinds = { "snowflake" };

    int missMax;
    int count;
    int coinsToFall;
    float speed;
    float period;
    float timeNext;
    /// <summary>
    /// Maps each kind to its hidden template in the scene. The Hashtable indexer gives null for a
    /// new key, so a repeated kind is looked up only once.
    /// </summary>
    Hashtable template = new Hashtable();
    List<GameObject> falling = new List<GameObject>();

    protected virtual void Start()
    {
        hash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
        amount = (int)hash["amount"];
        missMax = (int)hash["missMax"];
        speed = (float)hash["speed"];
        // The period is both the first delay and the interval between spawns.
        period = timeNext = (float)hash["period"];
        Coins.left = coinsToFall = (int)hash["coins"];

        foreach (string k in kinds)
        {
            if (template[k] != null) continue;
            GameObject t = transform.Find(k).gameObject;
            t.renderer.enabled = false;
            template[k] = t;
        }
    }

    void Update()
    {
        if (O_Menu.menuLevel != 100 || O_Menu.tipsHave || O_Gameplay.endLevel)
            return;

        // The next one
        timeNext -= Time.deltaTime;
        if (timeNext <= 0)
        {
            timeNext = period;
            // count++ cycles the kinds. With { snowflake, snowflake, icicle }, every third spawn
            // is an icicle.
            string k = kinds[count++ % kinds.Length];
            GameObject f = (GameObject)Instantiate((GameObject)template[k]);
            f.name = k;
            f.transform.parent = transform;
            f.transform.localPosition = new Vector3(Random.Range(-4f, 4f), 4f, 0);
            f.renderer.enabled = true;
            f.AddComponent("BoxCollider");
            falling.Add(f);
            // A coin falls with spawns 2, 6, 10 and so on, while coins remain. With 2 coins, they
            // come with spawns 2 and 6.
            if (count % 4 == 2 && coinsToFall-- > 0)
            {
                GameObject coin = Coins.C_Coin(Random.Range(-4f, 4f), 4f);
                coin.AddComponent("BoxCollider");
                falling.Add(coin);
            }
        }

        // Falling
        foreach (GameObject f in falling.ToArray())
        {
            f.transform.localPosition += new Vector3(0, -speed * Time.deltaTime, 0);
            if (f.transform.localPosition.y > -3.5f) continue;
            falling.Remove(f);
            Destroy(f);
            // Only snowflakes count as missed. Reaching missMax loses the game, and the return
            // ends the frame.
            if (f.name == "snowflake" && ++missed >= missMax)
            {
                O_Menu.menuLevel = 87;
                return;
            }
        }

        if (!Input.GetMouseButtonDown(0))
            return;
        GameObject ob = O_Cursor.globalPickedObject;
        if (ob != null && !falling.Contains(ob))
            return;     // a console button
        if (ob != null && ob.name == "coin")
        {
            falling.Remove(ob);
            Coins.Found(ob);
            return;
        }
        // A press on nothing or on an icicle is a wrong click.
        if (ob == null || ob.name != "snowflake")
        {
            O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
            Wrong();
            return;
        }

        // Caught
        falling.Remove(ob);
        Destroy(ob);
        O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
        O_Gameplay.playerScoreTemp += 50;
        O_Cursor.globalClickedObject = null;
        if (--amount == 0)
        {
            // The medal needs no snowflake missed and no wrong click.
            if (missed == 0 && wrong == 0)
                Create.ShortMessage(6, 0, 0, 0, 0);
            O_LevelHO.Won();
        }
    }

    /// <summary>
    /// Virtual so that a subclass can add a limit on wrong clicks.
    /// </summary>
    protected virtual void Wrong()
    {
        wrong++;
    }
}
