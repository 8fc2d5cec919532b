// O_Bonus1000: the +200 / +1000 score popup, on the prefabs Bonus200 and Bonus1000. Its behaviour comes
// with part 5 (bonuses and effects); for now it holds only the members its callers use.
using UnityEngine;

public class O_Bonus1000 : MonoBehaviour {
    public int tip;
}
