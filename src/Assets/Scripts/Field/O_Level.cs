// The match level (prefab Prefabs/Level): its field from the level file, played to its tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the field from levelHashReal and runs the level through levelBeh. 0 shows the start
/// message, 10 fades in until the messages end, 100 is play, 160 and 170 show the end message and
/// set endLevel, and 180 means done.
/// </summary>
public class O_Level : MonoBehaviour
{

    /// <summary>
    /// This must be set before Start, because L_Level reads it directly.
    /// </summary>
    public Hashtable levelHashReal;

    public static GameObject level;
    public static Transform levelTransform;

    // The field [ix, iy]: 13 x 9 cells from 1, in a border.
    public static int[,] fieldDim = new int[15, 11];   // cells and blocks
    public static int[,] fieldDim2 = new int[15, 11];  // pieces, bonuses, artifacts
    public static int[,] fieldDim3 = new int[15, 11];  // ice
    /// <summary>
    /// A 1 marks a queued click. Update acts on it once and resets it to 0.
    /// </summary>
    public static int[,] fieldDim4 = new int[15, 11];  // clicked cells

    /// <summary>
    /// Index 0 is unused, and L_Level fills these from lists of 0s and 1s.
    /// </summary>
    public static bool[] permitPiece = new bool[10];   // pieces 1..9
    public static bool[] permitBonus = new bool[13];   // bonuses 1..12
    public static float youNeedBonus;
    public static float youNeedBonus2;
    public static bool createButterflyHint;

    public static float amountBlock;    // block hits left
    /// <summary>
    /// This keeps the starting total while amountBlock counts down.
    /// </summary>
    public static float createdBlock;

    public static int levelBeh;
    public static float timeCr;
    public static float globalAlpha;

    public static bool artifactHave;
    public static Texture2D artefTexture;
    public static int curLevel;

    public static int timeLevel;
    public static int taskLevel1;
    public static int taskLevel2;
    public static float taskLevel3_1_Tip;
    public static float taskLevel3_1;
    public static float taskLevel3_2_Tip;
    public static float taskLevel3_2;
    public static float taskLevel3_3_Tip;
    public static float taskLevel3_3;
    public static float taskLevelWasPieces;

    /// <summary>
    /// The arrays are W + 2 by H + 2, so neighbour tests can read border index 0 or W + 1 without
    /// bounds checks.
    /// </summary>
    public const int W = 13, H = 9;
    const int minGroup = 2;     // a lone piece is a miss
    float fallTime;

    void Start()
    {
        level = gameObject;
        levelTransform = transform;
        transform.localPosition = new Vector3(3, 2, 0);     // half size, centred
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        O_M_LevelResult.ZeroVariable();
        curLevel = O_Gameplay.currentLevel;
        O_Gameplay.accuracyAmateurTrophy7 = 0;
        artifactHave = false;
        artefTexture = null;
        youNeedBonus = 0;
        createButterflyHint = false;
        globalAlpha = 0;
        levelBeh = 0;
        timeCr = Time.time;
        L_Level(levelHashReal);
        // fieldDim4 is static, so clicks left over from an earlier level are cleared.
        Array.Clear(fieldDim4, 0, fieldDim4.Length);

        amountBlock = 0;
        for (int ix = 1; ix <= W; ix++)
            for (int iy = 1; iy <= H; iy++) {
                int tip = fieldDim[ix, iy], tip2 = fieldDim2[ix, iy];
                C_FieldPlane(ix, iy, tip);
                // Only tips 101 to 598 add their hits to amountBlock. In fieldDim2, exactly 100
                // and 700 create nothing.
                if (tip > 100 && tip < 599) amountBlock += SetTipBlocks(tip).y;
                if (tip2 > 0 && tip2 < 100) Create.Piece(ix, iy, tip2);
                if (tip2 > 100 && tip2 < 700) C_Bonus(ix, iy, tip2);
                if (tip2 > 700) C_Artifact(ix, iy, tip2);
                if (fieldDim3[ix, iy] != 0) Create.FieldIce(1, ix, iy);
            }
        createdBlock = amountBlock;
        gameObject.SetActiveRecursively(true);     // res.plane copies come inactive

        O_M_Console.timeLevel = timeLevel;
        O_M_Console.U_M_Console();
    }

    void Update()
    {
        switch (levelBeh) {
            case 0:
                Create.ShortMessage(1, -6, -4, -6, -4);
                levelBeh = 10;
                break;
            case 10: // Ready, Go
                // globalAlpha eases toward 1 while the start message shows.
                globalAlpha = Utilites.CurveValue3(globalAlpha, 1, 1);
                if (!O_Gameplay.shortMessages) {
                    globalAlpha = 1;
                    levelBeh = 100;
                }
                break;
            case 100: // playing
                // Play logic does not run in the editor.
                if (O_Gameplay.itsEditor == 1) break;
                for (int ix = 1; ix <= W; ix++)
                    for (int iy = 1; iy <= H; iy++) {
                        if (fieldDim4[ix, iy] == 1) {
                            fieldDim4[ix, iy] = 0;
                            // A click taken while menuLevel is not 100 is dropped, not kept.
                            if (O_Menu.menuLevel == 100) Click(ix, iy);
                        }
                        // an artifact's own ice broken: its big ice goes
                        if (fieldDim2[ix, iy] > 700 && fieldDim3[ix, iy] == 0 && O_ArtifactIce.levelBeh == 0) O_ArtifactIce.levelBeh = 100;
                    }
                // Fall runs at most every 0.06 s and moves each piece one cell, so a deep gap
                // fills over several ticks.
                if (Time.time - fallTime > 0.06f) {
                    fallTime = Time.time;
                    Fall();
                }
                // Checked every frame of play. If every task value is 0, the level ends at once.
                if (TasksDone()) levelBeh = 160;
                break;
            case 160: // all tasks done
                Create.ShortMessage(3, -6, -4, -6, -4);
                levelBeh = 170;
                break;
            case 170:
                if (!O_Gameplay.shortMessages) {
                    O_Gameplay.endLevel = true;
                    levelBeh = 180;
                }
                break;
        }
    }

    void Click(int ix, int iy)
    {
        int tip = fieldDim2[ix, iy];
        GameObject bonus;
        if (tip > 100 && tip < 700) {                   // a bonus: it goes off
            // Keys are ix * 100 + iy, so cell (5, 3) is 503. This relies on iy being below 100.
            if (FieldObjects().TryGetValue(ix * 100 + iy, out bonus)) bonus.SendMessage("ApplyDamage", 1);
            return;
        }
        // Only piece tips 1 to 9 form groups.
        if (tip < 1 || tip > 9) return;
        bool[,] group = new bool[W + 2, H + 2];
        int n = Group(ix, iy, tip, group);
        // A lone piece counts as a miss and damages nothing.
        if (n < minGroup) {
            O_Gameplay.accuracyAmateurTrophy7++;
            O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
            return;
        }
        O_Audio.soundSource.PlayOneShot(O_Audio.Piets01P);
        // The score grows with the square of the group size, so 4 pieces give 160 and 8 give 640.
        // The 200 or 1000 extra is added by O_Bonus1000 itself.
        O_Gameplay.playerScoreTemp += 10 * n * n;
        if (n > O_M_LevelResult.topCollapse) O_M_LevelResult.topCollapse = n;
        GameObject piece;   // +200 from 8 pieces, +1000 from 12
        if (n >= 8 && FieldObjects().TryGetValue(ix * 100 + iy, out piece)) Create.Bonus1000(piece, n >= 12 ? 2 : 1);
        Damage(group);
    }

    // Marks the touching pieces of that tip, not under ice; their count.
    static int Group(int ix, int iy, int tip, bool[,] group)
    {
        // This is a flood fill with a stack. A cell can be pushed up to four times, but the group
        // flag lets only its first visit count.
        int n = 0;
        Stack<int> todo = new Stack<int>();
        todo.Push(ix * 100 + iy);
        while (todo.Count > 0) {
            int c = todo.Pop(), x = c / 100, y = c % 100;
            // Border and out-of-range neighbours are rejected here. Pieces under ice neither join
            // the group nor link across it.
            if (x < 1 || x > W || y < 1 || y > H || group[x, y] || fieldDim2[x, y] != tip || fieldDim3[x, y] != 0) continue;
            group[x, y] = true;
            n++;
            todo.Push((x + 1) * 100 + y);
            todo.Push((x - 1) * 100 + y);
            todo.Push(x * 100 + y + 1);
            todo.Push(x * 100 + y - 1);
        }
        return n;
    }

    // ApplyDamage to the group and to the blocks, Cells, ice and bonuses on and beside it.
    void Damage(bool[,] group)
    {
        // A cell is near when it is in the group or touches one of its cells. The border entries
        // of group are never set, so x ± 1 reads are safe.
        bool[,] near = new bool[W + 2, H + 2];
        for (int x = 1; x <= W; x++)
            for (int y = 1; y <= H; y++)
                near[x, y] = group[x, y] || group[x - 1, y] || group[x + 1, y] || group[x, y - 1] || group[x, y + 1];
        // Only grouped pieces are hit, while blocks, Cells, ice and bonuses are hit on any near
        // cell. Points are 0 because Click has already scored the group.
        O_Bonus.Blow((x, y) => group[x, y], (x, y) => near[x, y], 0);
    }

    // Pieces and bonuses fall a cell.
    static void Fall()
    {
        Dictionary<int, GameObject> obs = null;
        // Scanning from the bottom up means a piece that has just moved to row iy + 1 is not
        // scanned again, so each piece falls at most one cell per call.
        for (int iy = H - 1; iy >= 1; iy--)
            for (int ix = 1; ix <= W; ix++) {
                int tip = fieldDim2[ix, iy], down = fieldDim[ix, iy + 1];
                // A tip from 1 to 699 falls only into an empty cell, with no ice above or below,
                // onto fieldDim 1 or a Cell from 501 to 599.
                if (tip < 1 || tip >= 700 || fieldDim2[ix, iy + 1] != 0 || fieldDim3[ix, iy] != 0 || fieldDim3[ix, iy + 1] != 0
                    || !(down == 1 || (down > 500 && down < 600))) continue;
                // The object map is built only when something actually falls.
                if (obs == null) obs = FieldObjects();
                GameObject g;
                fieldDim2[ix, iy] = 0;
                fieldDim2[ix, iy + 1] = tip;
                // The grid value moves even when no object is found for it.
                if (!obs.TryGetValue(ix * 100 + iy, out g)) continue;
                O_Piece p = g.GetComponent("O_Piece") as O_Piece;
                O_Bonus b = g.GetComponent("O_Bonus") as O_Bonus;
                if (p != null) p.iy = iy + 1;
                if (b != null) {
                    b.iy = iy + 1;
                    // Bonuses jump straight to the new row, since -iy equals -((iy + 1) - 1).
                    // Pieces glide there through their own Update.
                    g.transform.localPosition = new Vector3(-(ix - 1), -iy, g.transform.localPosition.z);
                }
                // The map is rekeyed so later lookups in this pass find the moved object.
                obs.Remove(ix * 100 + iy);
                obs[ix * 100 + iy + 1] = g;
            }
    }

    // Pieces and bonuses by cell (ix * 100 + iy).
    static Dictionary<int, GameObject> FieldObjects()
    {
        // When two objects share a cell, the later child in the hierarchy wins.
        Dictionary<int, GameObject> obs = new Dictionary<int, GameObject>();
        foreach (Transform child in levelTransform) {
            O_Piece p = child.GetComponent("O_Piece") as O_Piece;
            O_Bonus b = child.GetComponent("O_Bonus") as O_Bonus;
            if (p != null && p.levelBehaviour < 90) obs[p.ix * 100 + p.iy] = child.gameObject;
            if (b != null && child.name == "bonus") obs[b.ix * 100 + b.iy] = child.gameObject;
        }
        return obs;
    }

    // All tasks done.
    static bool TasksDone()
    {
        // Task 1 needs every block hit used up, and the three piece counters must all reach 0.
        if (taskLevel1 == 1 && amountBlock > 0) return false;
        if (taskLevel3_1 > 0 || taskLevel3_2 > 0 || taskLevel3_3 > 0) return false;
        // Task 2 needs no Cell from 501 to 599 left in fieldDim.
        if (taskLevel2 == 1)
            foreach (int tip in fieldDim) if (tip > 500 && tip < 600) return false;
        return true;
    }

    // A field sprite: gtipOb 1 cell, 2 piece, 3 bonus, 4 block.
    public static GameObject C_FieldObject(int x, int y, int gtipOb, int tip)
    {
        GameObject fieldObject;
        switch (gtipOb) {
            case 2:
                fieldObject = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[SetTipPieces(tip)]);
                break;
            case 3:
                fieldObject = (GameObject)Instantiate(res.plane);
                fieldObject.renderer.sharedMaterial = res.bonuses;
                // The first frame of a bonus's row is used. For example, tip 102 gives (2 * 32) +
                // 1 = 65.
                Utilites.SetTextureCadr(fieldObject, (tip - 100) * 32 + 1, true);
                break;
            default:
                fieldObject = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[(int)SetTipBlocks(tip).x]);
                break;
        }
        // Copies of the stock planes come inactive, so each is switched on here.
        fieldObject.active = true;
        fieldObject.name = "fieldObject";
        // Column 1 sits at x 0, and each further column is one unit toward negative x. Rows do the
        // same on y.
        fieldObject.transform.localPosition = new Vector3(-(x - 1), -(y - 1), 0);
        return fieldObject;
    }

    // A field sprite on the level at its cell, z deep.
    static GameObject C_LevelObject(int ix, int iy, int gtipOb, int tip, string name, float z)
    {
        GameObject g = C_FieldObject(ix, iy, gtipOb, tip);
        g.name = name;
        g.transform.parent = levelTransform;
        // Depth orders the layers: planes at 0, bonuses at 0.1 and artifacts at 1.
        g.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), z);
        g.transform.localScale = new Vector3(1, 1, 1);
        return g;
    }

    public static void C_FieldPlane(int ix, int iy, int tip)
    {
        GameObject g = C_LevelObject(ix, iy, 1, tip, "fieldPlane", 0);
        g.tag = "fieldObject";
        g.AddComponent("BoxCollider");
        O_FieldPlane f = g.AddComponent("O_FieldPlane") as O_FieldPlane;
        f.tip = tip;
        f.ix = ix;
        f.iy = iy;
        // The plane's tip is also written to fieldDim, keeping the grid in step with the object.
        fieldDim[ix, iy] = tip;
    }

    public static void C_Bonus(int ix, int iy, int tip)
    {
        GameObject g = C_LevelObject(ix, iy, 3, tip, "bonus", 0.1f);
        O_Bonus b = g.AddComponent("O_Bonus") as O_Bonus;
        b.tip = tip;
        b.ix = ix;
        b.iy = iy;
        fieldDim2[ix, iy] = tip;
    }

    // An artifact (2 x 2 cells) under its ice.
    static void C_Artifact(int ix, int iy, int tip)
    {
        GameObject g = (GameObject)Instantiate(res.plane);
        g.name = "artifact";
        g.transform.parent = levelTransform;
        // The half-cell offset centres the object on its 2 x 2 block, and scale 2 covers it.
        g.transform.localPosition = new Vector3(-(ix - 1) - 0.5f, -(iy - 1) - 0.5f, 1);
        g.transform.localScale = new Vector3(2, 2, 2);
        O_Artifact a = g.AddComponent("O_Artifact") as O_Artifact;
        a.tip = tip;
        a.ix = ix;
        a.iy = iy;
        Create.ArtifactIce(ix, iy);
    }

    // A piece's frame in the Blocks atlas.
    public static int SetTipPieces(int tip)
    {
        return tip;
    }

    // A cell's or block's frame (x, guessed: no art here) and hits left (y).
    public static Vector2 SetTipBlocks(int tip)
    {
        // For example, tip 203 gives n = 2, hits 2 - 0 = 2 and frame 96 + 32 + 2 + 1 = 131. For
        // 3xx tips the hits run 3, 2, 1: 301 has 3, 302 has 2 and 303 has 1.
        int n = tip % 100 - 1, hits = 1;
        if (tip / 100 == 2) hits = 2 - n % 2;
        if (tip / 100 == 3) hits = 3 - n % 3;
        int frame = tip < 100 ? 49 + tip : tip == 337 ? 81 : 96 + tip / 100 * 16 + (n + 16) % 16 + 1;
        return new Vector2(frame, hits);
    }

    // Reads a level file's hash.
    static void L_Level(Hashtable h)
    {
        // The time defaults to 120 when the key is absent. Values must come back as int, as
        // PListSerializer gives for integers.
        timeLevel = h.ContainsKey("timeLevel") ? (int)h["timeLevel"] : 120;    // O_M_Console's own time
        taskLevel1 = Int(h, "taskLevel1");
        taskLevel2 = Int(h, "taskLevel2");
        taskLevel3_1_Tip = Int(h, "taskLevel3_1_Tip");
        taskLevel3_1 = Int(h, "taskLevel3_1");
        taskLevel3_2_Tip = Int(h, "taskLevel3_2_Tip");
        taskLevel3_2 = Int(h, "taskLevel3_2");
        taskLevel3_3_Tip = Int(h, "taskLevel3_3_Tip");
        taskLevel3_3 = Int(h, "taskLevel3_3");
        // Only the first two piece targets are summed.
        taskLevelWasPieces = taskLevel3_1 + taskLevel3_2;
        // S_Level saves this as a real, which PListSerializer reads back as float, matching the
        // cast.
        youNeedBonus2 = h.ContainsKey("youNeedBonus2") ? (float)h["youNeedBonus2"] : 0;
        int[] p = Numbers(h, "permitPiece"), b = Numbers(h, "permitBonus");
        // p[k - 1] feeds permitPiece[k]. A missing or short list leaves the remaining flags false.
        for (int k = 1; k < permitPiece.Length; k++) permitPiece[k] = k <= p.Length && p[k - 1] == 1;
        for (int k = 1; k < permitBonus.Length; k++) permitBonus[k] = k <= b.Length && b[k - 1] == 1;
        L_Dim(h, "fieldDim", fieldDim);
        L_Dim(h, "fieldDim2", fieldDim2);
        L_Dim(h, "fieldDim3", fieldDim3);
    }

    static int Int(Hashtable h, string key)
    {
        return h.ContainsKey(key) ? (int)h[key] : 0;
    }

    static int[] Numbers(Hashtable h, string key)
    {
        return Numbers(h.ContainsKey(key) ? (string)h[key] : "");
    }

    static int[] Numbers(string s)
    {
        // This splits on spaces, tabs and carriage returns, so CRLF text also parses. An empty
        // string gives an empty array, and a non-number throws in int.Parse.
        return Array.ConvertAll(s.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
    }

    static void L_Dim(Hashtable h, string key, int[,] dim)
    {
        // The grid is cleared first, so missing rows or columns read as 0.
        Array.Clear(dim, 0, dim.Length);
        // Trim drops blank lines at the ends, so the first text line is row 1.
        string[] rows = (h.ContainsKey(key) ? (string)h[key] : "").Trim().Split('\n');
        for (int iy = 1; iy <= H && iy <= rows.Length; iy++) {
            int[] row = Numbers(rows[iy - 1]);
            for (int ix = 1; ix <= W && ix <= row.Length; ix++) dim[ix, iy] = row[ix - 1];
        }
    }

    /// <summary>
    /// This writes H lines of W numbers, the layout L_Dim reads. The border is not saved.
    /// </summary>
    static string S_Dim(int[,] dim)
    {
        string[] rows = new string[H];
        for (int iy = 1; iy <= H; iy++) {
            string[] row = new string[W];
            for (int ix = 1; ix <= W; ix++) row[ix - 1] = "" + dim[ix, iy];
            rows[iy - 1] = string.Join(" ", row);
        }
        return string.Join("\n", rows);
    }

    static string S_Permit(bool[] permit)
    {
        // Index 0 is skipped, matching how L_Level reads these lists.
        string[] s = new string[permit.Length - 1];
        for (int k = 1; k < permit.Length; k++) s[k - 1] = permit[k] ? "1" : "0";
        return string.Join(" ", s);
    }

    // The editor's save.
    public static void S_Level()
    {
        Hashtable h = new Hashtable();
        PListSerializer.LoadPlistFromFile(PathUtils.GetLevelFile(), h);     // the keys it does not edit stay
        if (!h.ContainsKey("GameType")) h["GameType"] = 0;
        h["tipTipsOnThisLevel"] = O_Gameplay.tipTipsOnThisLevel;
        if ((int)h["GameType"] == 0) h["timeLevel"] = timeLevel;           // other game types keep their time
        h["taskLevel1"] = taskLevel1;
        h["taskLevel2"] = taskLevel2;
        // The float counters are saved as int, so L_Level's (int) casts read them back.
        h["taskLevel3_1_Tip"] = (int)taskLevel3_1_Tip;
        h["taskLevel3_1"] = (int)taskLevel3_1;
        h["taskLevel3_2_Tip"] = (int)taskLevel3_2_Tip;
        h["taskLevel3_2"] = (int)taskLevel3_2;
        h["taskLevel3_3_Tip"] = (int)taskLevel3_3_Tip;
        h["taskLevel3_3"] = (int)taskLevel3_3;
        h["youNeedBonus2"] = youNeedBonus2;
        h["permitPiece"] = S_Permit(permitPiece);
        h["permitBonus"] = S_Permit(permitBonus);
        h["fieldDim"] = S_Dim(fieldDim);
        h["fieldDim2"] = S_Dim(fieldDim2);
        h["fieldDim3"] = S_Dim(fieldDim3);
        PListSerializer.SavePlistToFile(PathUtils.GetLevelFile(), h);
    }
}
