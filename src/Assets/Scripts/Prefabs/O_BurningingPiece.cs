// O_BurningingPiece: the candle of the torch spell (O_Bonus.Effect_Torch, Create.BurningingPiece) over the cell
// ix, iy: its fire flickers for 0.6 s, then the cell goes as a collapsed one (O_Bonus.Blow), yellow sparks.
using UnityEngine;

public class O_BurningingPiece : MonoBehaviour {
    public int ix, iy;

    float timeCr;
    float cadrTime;

    void Start() {
        timeCr = Time.time;
    }

    void Update() {
        if (Time.time - cadrTime > 0.04f) {
            cadrTime = Time.time;
            Utilites.SetTextureCadr(gameObject, Random.Range(1, 5));
        }
        if (Time.time - timeCr > 0.6f) {
            O_Bonus.Blow((x, y) => x == ix && y == iy);
            Create.Sparks(gameObject, 10);
            Destroy(gameObject);
        }
    }
}
