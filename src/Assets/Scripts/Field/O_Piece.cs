// O_Piece: a piece on the match field, made by Create.Piece. Its behaviour (appearing, falling,
// being collapsed) comes with part 4 (match level); for now it holds only the members its callers use.
using UnityEngine;

public class O_Piece : MonoBehaviour
{

    public int tip, ix, iy;
    public float timeCr;
    public int levelBehaviour = 0;
}
