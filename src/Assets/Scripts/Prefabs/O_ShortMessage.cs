// O_ShortMessage: a short banner over the field (Ready Go, Artifact found, Perfect...), on the sm_* prefabs.
// Its behaviour comes with part 4 (match level); for now it holds only the members its callers use.
using UnityEngine;

public class O_ShortMessage : MonoBehaviour {
    public int tip;
    public float x, y;
    public float xTarget, yTarget;
}
