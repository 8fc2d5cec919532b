// The torch spell's candle: burns 0.6 s, then its cell goes.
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
            // Random.Range with int bounds excludes the upper one, so frames 1 to 4 flicker every
            // 0.04 s.
            Utilites.SetTextureCadr(gameObject, Random.Range(1, 5));
        }
        if (Time.time - timeCr > 0.6f) {
            // After 0.6 s, the cell at ix, iy is blown once and the candle removes itself. ix and
            // iy must be set before then.
            O_Bonus.Blow((x, y) => x == ix && y == iy);
            Create.Sparks(gameObject, 10);
            Destroy(gameObject);
        }
    }
}
