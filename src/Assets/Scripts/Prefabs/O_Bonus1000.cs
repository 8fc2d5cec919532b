// The +200 / +1000 popup of a big group (Create.Bonus1000).
using UnityEngine;

public class O_Bonus1000 : MonoBehaviour {
    public int tip;

    float timeCr;
    float scale;

    void Start() {
        timeCr = Time.time;
        // The score is added once, when the popup starts.
        O_Gameplay.playerScoreTemp += tip == 2 ? 1000 : 200;
    }

    void Update() {
        // scale eases toward 1 for the first second, then toward 0. Once it reaches 0, the popup
        // hands off to FlyScore and removes itself.
        scale = Utilites.CurveValue3(scale, Time.time - timeCr < 1 ? 1 : 0, 3);
        transform.localScale = new Vector3(scale, scale, scale);
        if (Time.time - timeCr > 1 && scale == 0) {
            Create.FlyScore(gameObject, tip);
            Destroy(gameObject);
        }
    }
}
