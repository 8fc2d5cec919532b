// O_DisappearingBG: the old episode background handed over by Create.DisappearingBG; part 5 (bonuses and
// effects). Written already because BG changes episode from the menus: it fades the old background out
// in front of the new one, then destroys it.
using UnityEngine;

public class O_DisappearingBG : MonoBehaviour {
    public int tip;         // episode of the old background
    public float alpha = 1;

    void Update() {
        alpha = Utilites.CurveValue3(alpha, 0.0f, 1.5f);
        Utilites.EntityMatAlpha(gameObject, alpha);
        if (alpha == 0) {
            Destroy(gameObject);
        }
    }
}
