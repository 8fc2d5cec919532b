// A shrinking copy of an object that has gone (Create.HideOb).
using UnityEngine;

public class O_HideOb : MonoBehaviour {
    public float scale;

    void Update() {
        scale = Utilites.CurveValue3(scale, 0, 3.2f);
        transform.localScale = new Vector3(scale, scale, scale);
        if (scale == 0) {
            Destroy(gameObject);
        }
    }
}
