// O_PieceFly: a piece flying to its magic device button. Its behaviour comes with part 5
// (bonuses and effects); for now it holds only the members its callers use.
using UnityEngine;

public class O_PieceFly : MonoBehaviour {
    public int tip;
    public float targetY;
    public Transform targetTr;
}
