// A bonus on the match field, a mover (wind, dagger, petard, weight), and the effects of devices and spells.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bonus, or a moving object (petard, weight, wind, dagger trail) driven by levelBehaviour. 0
/// means idle on the field and animated, 81 means moving one cell per step, 90 means triggered, 95
/// means timing the hourglass freeze, and 100 means finished.
/// </summary>
public class O_Bonus : MonoBehaviour
{

    /// <summary>
    /// ix and iy are the 1-based field cell, the same one that fieldDim2 and the Blow predicates
    /// use.
    /// </summary>
    public int tip, ix, iy;
    public int levelBehaviour = 0;

    int dx, dy;                     // a mover's step in cells
    /// <summary>
    /// These hold the Time.time of the last step and of the last animation frame.
    /// </summary>
    float stepTime, cadrTime;
    int cadr;

    void Update()
    {
        switch (levelBehaviour) {
            case 0: // on the field, animated
                // The frame advances every 0.04 s through 32 frames a row. Tips above 103 subtract
                // 101, so 103 and 104 share row 3. For example, tip 106 at cadr 5 shows frame (106
                // - 101) * 32 + 6 = 166.
                if (tip <= 108 && Time.time - cadrTime > 0.04f) {
                    cadrTime = Time.time;
                    cadr = (cadr + 1) % 32;
                    Utilites.SetTextureCadr(gameObject, (tip - (tip > 103 ? 101 : 100)) * 32 + cadr + 1, true);
                }
                break;
            case 81: // flies, a cell a step
                // dx and dy are still both 0 only before Launch has set them, so this marks the
                // first update in state 81.
                if (dx == 0 && dy == 0) Launch();
                if (Time.time - stepTime > 0.08f) Step();
                break;
            case 95: // the hourglass: time stands 10 s
                // State 100 stops this branch from running again, because Destroy takes effect
                // only at the end of the frame.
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
        // Only an idle object still named "bonus" reacts. The state change and the renames below
        // stop a second trigger, for example when a later Blow reaches it again.
        if (name != "bonus" || levelBehaviour != 0) return;
        levelBehaviour = 90;
        // The cell is cleared only if it still holds this bonus's tip.
        if (O_Level.fieldDim2[ix, iy] == tip) O_Level.fieldDim2[ix, iy] = 0;
        O_Audio.SoundBonusSc();
        switch (tip) {
            case 101:
                Create.FlyOb2(gameObject, gameObject, O_M_Console.bCoin, 101);
                break;
            case 102:
                Effect_Bomb(gameObject, "Bomb");
                break;
            case 103:
            case 104:
            case 105:
                name = tip == 105 ? "weight" : "petard";
                // 103 enters from column W + 1 moving left, 104 from column 0 moving right, and
                // 105 from row 0 moving down. The first Step brings each onto the field's edge.
                // Launch keeps these cells because their names are not "_wind" or "daggerTrail".
                ix = tip == 103 ? O_Level.W + 1 : tip == 104 ? 0 : ix;
                iy = tip == 105 ? 0 : iy;
                Create.PetardTrail(gameObject, tip == 103 ? 1 : 0);
                // Returning skips the Destroy below, so the object lives on as the mover.
                levelBehaviour = 81;
                return;
            case 106:
                Effect_Rainbow(gameObject, MostPieces(), "Rainbow");
                break;
            case 107:
                Effect_Lighting(gameObject, ix, iy);
                break;
            case 108:
                O_Gameplay.timeFreeze = true;
                O_Gameplay.timeFreezeTime = Time.time;
                Create.ShortMessage(4, -6, -4, -6, -4);
                Create.FlyOb2(gameObject, gameObject, O_M_Console.mana, 108);
                name = "hourglass";
                // The object is hidden but kept alive so that state 95 can time the 10 s freeze.
                renderer.enabled = false;
                levelBehaviour = 95;
                return;
            default: // flies to its console button
                // Tip must be 109 to 112 here, the range that b[tip - 109] can index.
                GameObject[] b = { O_M_Console.bMagic2, O_M_Console.bSpell1, O_M_Console.bSpell4, O_M_Console.bSpell4 };
                Create.FlyOb2(gameObject, gameObject, b[tip - 109], tip);
                break;
        }
        // No HideOb is made for 101 or for tips from 109 up. Tips 102, 106 and 107 get one.
        if (tip != 101 && tip < 109) Create.HideOb(gameObject, "O_Bonus");
        Destroy(gameObject);
    }

    // A mover's first cell and step.
    void Launch()
    {
        // Tips 121, 103 and 150 move left, and 122 and 104 move right. Tips 105 and 150 also move
        // down, so 150 goes diagonally down and left.
        dx = tip == 121 || tip == 103 || tip == 150 ? -1 : tip == 122 || tip == 104 ? 1 : 0;
        dy = tip == 105 || tip == 150 ? 1 : 0;
        // Wind and dagger trails take their start cell from their position and damage that cell at
        // once, before their first Step.
        if (name == "_wind" || name == "daggerTrail") {
            ix = CellX(gameObject);
            iy = CellY(gameObject);
            if (tip == 150) Create.SparkleTrail(gameObject, 1);
            else Create.WindTrail(gameObject, tip == 121 ? 1 : 0);
            Hit(ix, iy);
        }
    }

    void Step()
    {
        stepTime = Time.time;
        ix += dx;
        iy += dy;
        // This uses the same cell-to-position mapping as O_Level, where cell 1 sits at 0 and each
        // cell is one unit toward negative x or y.
        transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), transform.localPosition.z);
        Hit(ix, iy);
        // The mover is removed once it passes the edge in its direction or goes below row H. Hit
        // has already ignored any off-field cell.
        if ((dx < 0 && ix < 1) || (dx > 0 && ix > O_Level.W) || iy > O_Level.H) {
            Destroy(gameObject);
            levelBehaviour = 100;
        }
    }

    static void Hit(int ix, int iy)
    {
        // The bounds test keeps the border cells 0 and W + 1 out of Blow.
        if (ix >= 1 && ix <= O_Level.W && iy >= 1 && iy <= O_Level.H) Blow((x, y) => x == ix && y == iy);
    }

    // ApplyDamage to what is on the cells picked; 10 points a piece.
    public static void Blow(Func<int, int, bool> cells)
    {
        Blow(cells, cells, 10);
    }

    // ApplyDamage to the pieces on the cells pieces picks, and to the bonuses, ice, blocks and Cells on cells.
    public static void Blow(Func<int, int, bool> pieces, Func<int, int, bool> cells, int points)
    {
        // All targets are gathered before any ApplyDamage is sent, so every test sees the field as
        // it was before this blow.
        List<GameObject> hit = new List<GameObject>();
        foreach (Transform child in O_Level.levelTransform) {
            O_Piece p = child.GetComponent("O_Piece") as O_Piece;
            O_Bonus b = child.GetComponent("O_Bonus") as O_Bonus;
            O_FieldIce i = child.GetComponent("O_FieldIce") as O_FieldIce;
            O_FieldPlane f = child.GetComponent("O_FieldPlane") as O_FieldPlane;
            // Pieces already at state 90 or above are skipped. Bonuses count only while still
            // named "bonus", and field planes only when their cell value is above 100.
            if ((p != null && p.levelBehaviour < 90 && pieces(p.ix, p.iy)) || (b != null && child.name == "bonus" && cells(b.ix, b.iy))
                || (i != null && cells(i.ix, i.iy)) || (f != null && O_Level.fieldDim[f.ix, f.iy] > 100 && cells(f.ix, f.iy)))
                hit.Add(child.gameObject);
        }
        foreach (GameObject g in hit) {
            O_FieldPlane f = g.GetComponent("O_FieldPlane") as O_FieldPlane;
            // A Cell is a plane tip from 501 to 599. It counts as destroyed when its fieldDim
            // value is 1 after ApplyDamage.
            bool cell = f != null && f.tip > 500 && f.tip < 600;
            // Each piece object adds points. O_Level.Damage passes 0 because Click has already
            // scored the group.
            if (g.GetComponent("O_Piece") != null) O_Gameplay.playerScoreTemp += points;
            g.SendMessage("ApplyDamage", 1);
            if (cell && O_Level.fieldDim[f.ix, f.iy] == 1) O_M_LevelResult.cellsDestroyed++;
        }
    }

    static int MostPieces()
    {
        int[] n = new int[10];
        // Counts piece tips 1 to 9 in fieldDim2.
        foreach (int t in O_Level.fieldDim2) if (t > 0 && t < 10) n[t]++;
        int most = 1;
        // Only a strictly larger count replaces the current one, so ties go to the lower tip. With
        // no pieces at all, the result is 1.
        for (int t = 2; t < 10; t++) if (n[t] > n[most]) most = t;
        return most;
    }

    /// <summary>
    /// This is the inverse of x = -(ix - 1), and the 0.5 rounds to the nearest cell. For example, x
    /// = -4 gives floor(5.5) = 5.
    /// </summary>
    static int CellX(GameObject g) { return (int)Mathf.Floor(1.5f - g.transform.localPosition.x); }
    static int CellY(GameObject g) { return (int)Mathf.Floor(1.5f - g.transform.localPosition.y); }

    // Device 1 (Leaf) and the bomb: the 3 x 3 cells.
    public static void Effect_Bomb(GameObject creator, string kind)
    {
        int ix = CellX(creator), iy = CellY(creator);
        if (kind == "Leaf") Create.Sparks(creator, 3);
        else {
            Create.Blast(creator, 0);
            Create.Sparks(creator, 2);
        }
        O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
        // This covers the 3 x 3 square around the creator's cell. Off-field cells hold no objects,
        // so an edge blast simply hits fewer.
        Blow((x, y) => Mathf.Abs(x - ix) <= 1 && Mathf.Abs(y - iy) <= 1);
    }

    // Device 2 (Clover): row and column, tip cells wide.
    public static void Effect_Clover(GameObject creator, int ix, int iy, int tip)
    {
        Create.Sparks(creator, 5);
        O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
        // With tip 1 this takes only the row and column. With tip 2 each band is 3 cells wide.
        Blow((x, y) => Mathf.Abs(x - ix) < tip || Mathf.Abs(y - iy) < tip);
    }

    // Device 3 (Flower) and the rainbow: every pieceTip.
    public static void Effect_Rainbow(GameObject creator, int pieceTip, string kind)
    {
        Create.Sparks(creator, kind == "Flower" ? 4 : 1);
        O_Audio.soundSource.PlayOneShot(O_Audio.herb1);
        Blow((x, y) => O_Level.fieldDim2[x, y] == pieceTip);
    }

    // Spell 1: a candle burns, then the cell goes.
    public static void Effect_Torch(GameObject creator, int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.fire);
        Create.BurningingPiece(ix, iy);
    }

    // Spell 2: winds to the left and right.
    public static void Effect_Wind(int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.herb2);
        Create.BonusWind(ix, iy, "Left");
        Create.BonusWind(ix, iy, "Right");
    }

    // Spell 3 and the lightning: the column.
    public static void Effect_Lighting(GameObject creator, int ix, int iy)
    {
        Create.Lighting(creator, 0);
        O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
        // This hits every object in column ix.
        Blow((x, y) => x == ix);
    }

    // Spell 4: the dagger down the diagonal.
    public static void Effect_MagicStick(int ix, int iy)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
        Create.BonusDaggerTrail(ix, iy);
    }
}
