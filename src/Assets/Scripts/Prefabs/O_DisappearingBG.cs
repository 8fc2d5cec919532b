// The old episode background (Create.DisappearingBG): fades out and goes.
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
