// O_Bonus: a bonus on the match field (tip 101..112, named "bonus", made by O_Level.C_Bonus at its cell ix, iy),
// the movers that fly across the field a cell at a time (levelBehaviour 81: the winds 121/122, the dagger 150,
// a petard or a weight gone off), and the effects of the magic devices and spells (O_FieldPlane.OnMouseDownUriy).
// A bonus goes off when it gets ApplyDamage (clicked, a group collapsed beside it, an effect reached it): its cell
// is freed at once and it does its kind: 101 coin flies to the coins (+2), 102 bomb blows the 3 x 3 cells around
// it, 103/104 petard flies along its whole row (103 leftwards, 104 rightwards), 105 weight drops down its whole
// column, 106 rainbow takes every gem of the colour the field has most of, 107 lightning strikes its column,
// 108 hourglass stops the time bar for 10 s and flies to the mana (+10), 109..112 clover, torch, dagger, magic
// stick fly to the console button they count for (O_Particles counts them). What is on the cells an effect hits gets the
// hit a collapsed group gives (ApplyDamage): its pieces go (10 points each), its bonuses go off, its ice, blocks
// and Cells take a hit.
using System;
using System.Collections.Generic;
using UnityEngine;

public class O_Bonus : MonoBehaviour
{

    public int tip, ix, iy;
    public int levelBehaviour = 0;

    const int W = 13, H = 9;        // O_Level's field
    int dx, dy;                     // a mover's step in cells
    float stepTime, cadrTime;
    int cadr;

    void Update()
    {
        switch (levelBehaviour) {
            case 0: // on the field: its 32 frames (coin, bomb, petard, weight, rainbow, lightning, hourglass)
                if (tip <= 108 && Time.time - cadrTime > 0.04f) {
                    cadrTime = Time.time;
                    cadr = (cadr + 1) % 32;
                    Utilites.SetTextureCadr(gameObject, (tip - (tip > 103 ? 101 : 100)) * 32 + cadr + 1, true);
                }
                break;
            case 81: // flies, a cell a step
                if (dx == 0 && dy == 0) Launch();
                if (Time.time - stepTime > 0.08f) Step();
                break;
            case 95: // the hourglass: the time bar stands until 10 s after the last one went off
                if (Time.time - O_Gameplay.timeFreezeTime > 10) {
                    O_Gameplay.timeFreeze = false;
                    Destroy(gameObject);
                    levelBehaviour = 100;
                }
                break;
        }
    }

    void ApplyDamage(int ntip)
    {
        if (name != "bonus" || levelBehaviour != 0) return;
        levelBehaviour = 90;
        if (O_Level.fieldDim2[ix, iy] == tip) O_Level.fieldDim2[ix, iy] = 0;
        O_Audio.SoundBonusSc();
        switch (tip) {
            case 101: Create.FlyOb2(gameObject, gameObject, O_M_Console.bCoin, 101); break;
            case 102: Effect_Bomb(gameObject, "Bomb"); break;
            case 103:
            case 104:
            case 105:
                name = tip == 105 ? "weight" : "petard";
                ix = tip == 103 ? W + 1 : tip == 104 ? 0 : ix;
                iy = tip == 105 ? 0 : iy;
                Create.PetardTrail(gameObject, tip == 103 ? 1 : 0);
                levelBehaviour = 81;
                return;
            case 106: Effect_Rainbow(gameObject, MostPieces(), "Rainbow"); break;
            case 107: Effect_Lighting(gameObject, ix, iy); break;
            case 108:
                O_Gameplay.timeFreeze = true;
                O_Gameplay.timeFreezeTime = Time.time;
                Create.ShortMessage(4, -6, -4, -6, -4);
                Create.FlyOb2(gameObject, gameObject, O_M_Console.mana, 108);
                name = "hourglass";
                renderer.enabled = false;
                levelBehaviour = 95;
                return;
            default: // the clover to its device, the torch to its spell, the dagger and the magic stick to the stick's
                GameObject[] b = { O_M_Console.bMagic2, O_M_Console.bSpell1, O_M_Console.bSpell4, O_M_Console.bSpell4 };
                Create.FlyOb2(gameObject, gameObject, b[tip - 109], tip);
                break;
        }
        if (tip != 101 && tip < 109) Create.HideOb(gameObject, "O_Bonus");
        Destroy(gameObject);
    }

    // A mover's first cell and step: the wind from its cell left or right, the dagger down-left from where
    // Create put it, a petard along its row and a weight down its column from the field's edge.
    void Launch()
    {
        dx = tip == 121 || tip == 103 || tip == 150 ? -1 : tip == 122 || tip == 104 ? 1 : 0;
        dy = tip == 105 || tip == 150 ? 1 : 0;
        if (name == "_wind" || name == "daggerTrail") {
            ix = (int)Mathf.Floor(1.5f - transform.localPosition.x);
            iy = (int)Mathf.Floor(1.5f - transform.localPosition.y);
            if (tip == 150) Create.SparkleTrail(gameObject, 1); else Create.WindTrail(gameObject, tip == 121 ? 1 : 0);
            Hit(ix, iy);
        }
    }

    void Step()
    {
        stepTime = Time.time;
        ix += dx;
        iy += dy;
        transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), transform.localPosition.z);
        Hit(ix, iy);
        if ((dx < 0 && ix < 1) || (dx > 0 && ix > W) || iy > H) {
            Destroy(gameObject);
            levelBehaviour = 100;
        }
    }

    static void Hit(int ix, int iy)
    {
        if (ix >= 1 && ix <= W && iy >= 1 && iy <= H) Blow((x, y) => x == ix && y == iy);
    }

    // ApplyDamage, as a collapsed group gives it, to what is on the cells the rule picks: pieces (10 points
    // each), bonuses, ice, blocks and Cells.
    public static void Blow(Func<int, int, bool> cells)
    {
        List<GameObject> hit = new List<GameObject>();
        foreach (Transform child in O_Level.levelTransform) {
            O_Piece p = child.GetComponent("O_Piece") as O_Piece;
            O_Bonus b = child.GetComponent("O_Bonus") as O_Bonus;
            O_FieldIce i = child.GetComponent("O_FieldIce") as O_FieldIce;
            O_FieldPlane f = child.GetComponent("O_FieldPlane") as O_FieldPlane;
            if ((p != null && p.levelBehaviour < 90 && cells(p.ix, p.iy)) || (b != null && child.name == "bonus" && cells(b.ix, b.iy))
                || (i != null && cells(i.ix, i.iy)) || (f != null && O_Level.fieldDim[f.ix, f.iy] > 100 && cells(f.ix, f.iy)))
                hit.Add(child.gameObject);
        }
        foreach (GameObject g in hit) {
            O_FieldPlane f = g.GetComponent("O_FieldPlane") as O_FieldPlane;
            bool cell = f != null && f.tip > 500 && f.tip < 600;
            if (g.GetComponent("O_Piece") != null) O_Gameplay.playerScoreTemp += 10;
            g.SendMessage("ApplyDamage", 1);
            if (cell && O_Level.fieldDim[f.ix, f.iy] == 1) O_M_LevelResult.cellsDestroyed++;
        }
    }

    static int MostPieces()
    {
        int[] n = new int[10];
        foreach (int t in O_Level.fieldDim2) if (t > 0 && t < 10) n[t]++;
        int most = 1;
        for (int t = 2; t < 10; t++) if (n[t] > n[most]) most = t;
        return most;
    }

    static int CellX(GameObject g) { return (int)Mathf.Floor(1.5f - g.transform.localPosition.x); }
    static int CellY(GameObject g) { return (int)Mathf.Floor(1.5f - g.transform.localPosition.y); }

    // Device 1 (Leaf, green leaves) and the bomb: the 3 x 3 cells around the creator's cell.
    public static void Effect_Bomb(GameObject creator, string kind)
    {
        int ix = CellX(creator), iy = CellY(creator);
        if (kind == "Leaf") Create.Sparks(creator, 3); else { Create.Blast(creator, 0); Create.Sparks(creator, 2); }
        O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
        Blow((x, y) => Mathf.Abs(x - ix) <= 1 && Mathf.Abs(y - iy) <= 1);
    }

    // Device 2 (Clover): the row and the column through the cell, tip cells wide.
    public static void Effect_Clover(GameObject creator, int ix, int iy, int tip)
    {
        Create.Sparks(creator, 5);
        O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
        Blow((x, y) => Mathf.Abs(x - ix) < tip || Mathf.Abs(y - iy) < tip);
    }

    // Device 3 (Flower) and the rainbow: every cell holding pieceTip.
    public static void Effect_Rainbow(GameObject creator, int pieceTip, string kind)
    {
        Create.Sparks(creator, kind == "Flower" ? 4 : 1);
        O_Audio.soundSource.PlayOneShot(O_Audio.herb1);
        Blow((x, y) => O_Level.fieldDim2[x, y] == pieceTip);
    }

    // Spell 1: a candle burns on the cell, then its gem goes (O_BurningingPiece).
    public static void Effect_Torch(GameObject creator, int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.fire);
        Create.BurningingPiece(ix, iy);
    }

    // Spell 2: two winds from the cell, to the left and to the right: the whole row.
    public static void Effect_Wind(int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.herb2);
        Create.BonusWind(ix, iy, "Left");
        Create.BonusWind(ix, iy, "Right");
    }

    // Spell 3 and the lightning: the whole column.
    public static void Effect_Lighting(GameObject creator, int ix, int iy)
    {
        Create.Lighting(creator, 0);
        O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
        Blow((x, y) => x == ix);
    }

    // Spell 4: the dagger flies down the diagonal through the cell.
    public static void Effect_MagicStick(int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
        Create.BonusDaggerTrail(ix, iy);
    }
}
