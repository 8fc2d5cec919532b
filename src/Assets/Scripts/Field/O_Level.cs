// O_Level: the match level (gameType 0), on the prefab Prefabs/Level. Its behaviour (reading the level
// file, building the field, clicks, gravity, tasks, win and lose, S_Level) comes with part 4 (match level);
// for now it holds only the members its callers use.
using System.Collections;
using UnityEngine;

public class O_Level : MonoBehaviour
{

    public Hashtable levelHashReal;

    public static GameObject level;
    public static Transform levelTransform;

    // The field grids, indexed [ix, iy] from 1 with a border on every side (callers read ix+1, iy+1):
    // 13 x 9 playable cells, the reach of the on-field tips (x down to about -12, y to about -8).
    public static int[,] fieldDim = new int[15, 11];   // cells and blocks
    public static int[,] fieldDim2 = new int[15, 11];  // pieces, bonuses, artifacts
    public static int[,] fieldDim3 = new int[15, 11];  // ice
    public static int[,] fieldDim4 = new int[15, 11];  // clicked cells

    public static bool[] permitPiece = new bool[10];   // pieces 1..9
    public static bool[] permitBonus = new bool[13];   // bonuses 1..12
    public static float youNeedBonus;
    public static float youNeedBonus2;
    public static bool createButterflyHint;

    public static float amountBlock;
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

    // Help, Tips, TimeIsUp and the editor call this from their Start, with or without a level:
    // it must give back an object. Part 4 gives it the sprite of the cell, piece, bonus or block.
    public static GameObject C_FieldObject(int x, int y, int gtipOb, int tip)
    {
        GameObject fieldObject = new GameObject("fieldObject");
        fieldObject.transform.localPosition = new Vector3(-(x - 1), -(y - 1), 0);
        return fieldObject;
    }

    public static void C_FieldPlane(int ix, int iy, int tip)
    {
    }

    public static void C_Bonus(int ix, int iy, int tip)
    {
    }

    public static int SetTipPieces(int tip)
    {
        return 0;
    }

    public static Vector2 SetTipBlocks(int tip)
    {
        return Vector2.zero;
    }

    public static void S_Level()
    {
    }
}
