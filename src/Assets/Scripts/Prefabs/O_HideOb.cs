// O_HideOb: a copy of an object that shrinks away. Its behaviour comes with part 5
// (bonuses and effects); for now it holds only the members its callers use.
using UnityEngine;

public class O_HideOb : MonoBehaviour {
    public float scale;
}
