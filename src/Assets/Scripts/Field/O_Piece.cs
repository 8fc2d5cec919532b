// A piece on the match field (Create.Piece).
using UnityEngine;

/// <summary>
/// levelBehaviour 0 grows the piece in, 10 is idle, 90 spends one frame on splinters and a possible
/// flying copy before Destroy, and 100 is gone.
/// </summary>
public class O_Piece : MonoBehaviour
{

    public int tip, ix, iy;
    public float timeCr;
    public int levelBehaviour = 0;

    float scale;

    void Update()
    {
        switch (levelBehaviour)
        {
            case 0: // appearing
                scale = Utilites.CurveValue3(scale, 1, 4);
                if (scale == 1) levelBehaviour = 10;
                break;
            case 90: // destroyed
                Create.ParticlePieceSplinter(this.gameObject, 1, tip);
                if ((tip == 2 && O_Gameplay.amountFlower >= 0) || (tip == 3 && O_Gameplay.amountLeaf >= 0) || (tip == 4 && O_Gameplay.amountClover >= 0))
                    Create.PieceFly(this.gameObject, tip);
                Destroy(this.gameObject);
                levelBehaviour = 100;
                return;
            case 100:
                return;
        }
        // y eases toward the piece's row each frame, so cells moved by O_Level.Fall show as a
        // glide while x snaps.
        float y = Utilites.CurveValue3(transform.localPosition.y, -(iy - 1), 20);
        transform.localPosition = new Vector3(-(ix - 1), y, 0.1f);
        transform.localScale = new Vector3(scale, scale, scale);
    }

    void ApplyDamage(int ntip)
    {
        // The state guard makes each counter drop only once per piece.
        if (levelBehaviour >= 90) return;
        levelBehaviour = 90;
        // The cell is cleared only if it still holds this piece's tip.
        if (O_Level.fieldDim2[ix, iy] == tip) O_Level.fieldDim2[ix, iy] = 0;
        O_M_LevelResult.piecesDestroyed++;
        // Each task counter stops at 0. A piece whose tip matches several tasks counts toward all
        // of them.
        if (tip == O_Level.taskLevel3_1_Tip && O_Level.taskLevel3_1 > 0) O_Level.taskLevel3_1--;
        if (tip == O_Level.taskLevel3_2_Tip && O_Level.taskLevel3_2 > 0) O_Level.taskLevel3_2--;
        if (tip == O_Level.taskLevel3_3_Tip && O_Level.taskLevel3_3 > 0) O_Level.taskLevel3_3--;
    }
}
