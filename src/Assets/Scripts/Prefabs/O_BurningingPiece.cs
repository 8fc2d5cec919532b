// O_BurningingPiece: the burning candle of the torch spell over a cell. Its behaviour comes with
// part 5 (bonuses and effects); for now it holds only the members its callers use.
using UnityEngine;

public class O_BurningingPiece : MonoBehaviour {
    public int ix, iy;
}
