// Mini-game 3: find the four-leaf clovers under the leaves
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class O_MiniGame3 : MonoBehaviour {

    /// <summary>
    /// Set to 310 once all clovers are found, which stops Update.
    /// </summary>
    public static int levelBeh;

    /// <summary>
    /// Holds both four-leaf clovers and leaves; isClever4 tells them apart. Update moves every
    /// entry, and Covered scans it.
    /// </summary>
    List<O_Clever> clovers = new List<O_Clever>();
    int cloversLeft;
    int misses;
    GameObject textTask;
    Material matLeaf;
    Material matClover4;
    Material matLight;

    void Start() {
        Hashtable levelHash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
        cloversLeft = (int)levelHash["clovers"];
        int amountLeaves = (int)levelHash["leaves"];
        levelBeh = 0;

        matLeaf = Resources.Load("MG/clover", typeof(Material)) as Material;
        matClover4 = Resources.Load("MG/clover4", typeof(Material)) as Material;
        matLight = Resources.Load("MG/cloverLight", typeof(Material)) as Material;
        // Each clover gets a leaf 0.15 away in a random direction. That is inside Covered's 0.35,
        // so every clover starts hidden.
        for (int i = 0; i < cloversLeft; i++) {
            float x = Random.Range(-3.5f, 3.5f);
            float y = Random.Range(-2.5f, 2.0f);
            Vector2 cover = Random.insideUnitCircle.normalized * 0.15f;
            clovers.Add(C_Clover(x, y, 4));
            clovers.Add(C_Clover(x + cover.x, y + cover.y, 3));
        }
        // Loose leaves fill a slightly wider area than the clovers.
        for (int i = 0; i < amountLeaves; i++)
            clovers.Add(C_Clover(Random.Range(-4.0f, 4.0f), Random.Range(-3.0f, 2.5f), 3));
        Coins.left = (int)levelHash["coins"];
        for (int i = 0; i < Coins.left; i++) {
            GameObject coin = Coins.C_Coin(Random.Range(-3.5f, 3.5f), Random.Range(-2.5f, 2.0f));
            coin.AddComponent("BoxCollider");
            // A leaf 0.15 to the right of each coin keeps it covered until moved.
            clovers.Add(C_Clover(coin.transform.localPosition.x + 0.15f, coin.transform.localPosition.y, 3));
        }

        textTask = transform.Find("textTask").gameObject;
        Utilites.U_Text(textTask, "" + cloversLeft);
    }

    O_Clever C_Clover(float x, float y, int tip) {
        GameObject go = Create.Clover(x, y, tip, tip == 4 ? matClover4 : matLeaf);
        go.SetActiveRecursively(true);
        go.name = tip == 4 ? "clover4" : "leaf";
        // Only four-leaf clovers are clickable. Leaves get no collider here.
        if (tip == 4) go.AddComponent("BoxCollider");
        O_Clever oClever = go.GetComponent("O_Clever") as O_Clever;
        oClever.matLight = matLight;
        oClever.anchorPosClever = go.transform.localPosition;
        return oClever;
    }

    void Update() {
        if (O_Menu.menuLevel != 100 || O_Menu.tipsHave || levelBeh == 310) return;

        Vector3 p = O_Cursor.cursorTransform.position;
        // The pointer is taken relative to this game's position and compared with local positions.
        // This matches only while the game's transform is not scaled or rotated.
        p = new Vector3(p.x - transform.position.x, p.y - transform.position.y, 0);
        foreach (O_Clever c in clovers) {
            c.curPosClever = c.transform.localPosition;
            // The vector from the pointer to the item gives moveOutTouch the direction to push a
            // leaf.
            c.pushPosClever = new Vector3(c.curPosClever.x - p.x, c.curPosClever.y - p.y, 0);
            if (c.isClever4) {
                // A clover reacts within 0.3 of its current spot. A leaf reacts within 1 of its
                // anchor, so leaves move aside before the pointer reaches them.
                if (Vector2.Distance(p, c.curPosClever) < 0.3f) c.moveInTouch(c.gameObject, c.curPosClever, ref c.anchorPosClever);
                else c.moveBack(c.gameObject, c.curPosClever, c.anchorPosClever);
            }
            else if (Vector2.Distance(p, c.anchorPosClever) < 1) c.moveOutTouch(c.gameObject, c.curPosClever, c.anchorPosClever, c.pushPosClever);
            else c.moveBack(c.gameObject, c.curPosClever, c.anchorPosClever);
        }

        GameObject picked = O_Cursor.globalPickedObject;
        // && binds before ||. A press counts as a miss when it picks nothing, or when it picks a
        // child of this game that a leaf still covers.
        if (Input.GetMouseButtonDown(0) && (picked == null || picked.transform.parent == transform && Covered(picked.transform))) misses++;
        if (!O_Cursor.globalClickedObject) return;
        if (O_Cursor.globalClickedObject.name == "coin") {
            // A coin is taken only once no leaf lies within 0.35 of it.
            if (!Covered(O_Cursor.globalClickedObject.transform)) Coins.Found(O_Cursor.globalClickedObject);
            return;
        }
        O_Clever clicked = O_Cursor.globalClickedObject.GetComponent<O_Clever>();
        // Leaves and covered clovers are ignored without clearing the clicked object.
        if (clicked == null || !clicked.isClever4 || Covered(clicked)) return;
        O_Cursor.globalClickedObject = null;

        Create.Sparks(clicked.gameObject, 5);
        // It is removed from the list before Destroy, so later frames and Covered no longer touch
        // it.
        clovers.Remove(clicked);
        Destroy(clicked.gameObject);
        O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
        O_Gameplay.playerScoreTemp += 100;
        cloversLeft--;
        Utilites.U_Text(textTask, "" + cloversLeft);
        if (cloversLeft == 0) {
            levelBeh = 310;
            if (misses == 0) Create.ShortMessage(6, 0, 0, 0, 0);
            O_LevelHO.Won();
        }
    }

    // A leaf still lies over it
    bool Covered(Component clover4) {
        // Any leaf within 0.35 in x, y counts, compared by local position.
        foreach (O_Clever c in clovers)
            if (!c.isClever4 && Vector2.Distance(c.transform.localPosition, clover4.transform.localPosition) < 0.35f) return true;
        return false;
    }
}
