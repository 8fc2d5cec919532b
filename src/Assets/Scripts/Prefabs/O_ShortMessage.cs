// A short banner over the field (Create.ShortMessage); the field waits while it shows.
using UnityEngine;

/// <summary>
/// Drives levelBeh through grow, a one-second hold and shrink, sliding from (x, y) toward (xTarget,
/// yTarget) at z 10 while it shrinks. O_Gameplay.shortMessages stays true while it lives and is
/// cleared as it is destroyed.
/// </summary>
public class O_ShortMessage : MonoBehaviour {
    public int tip;
    public float x, y;
    public float xTarget, yTarget;

    int levelBeh;
    float scale;
    float timeCr;

    void Awake() {
        O_Gameplay.shortMessages = true;
    }

    void Update() {
        O_Gameplay.shortMessages = true;
        switch (levelBeh) {
            case 0: // grows in
                scale = Utilites.CurveValue3(scale, 1, 3);
                if (scale == 1) {
                    timeCr = Time.time;
                    levelBeh = 10;
                }
                break;
            case 10: // stays
                if (Time.time - timeCr > 1) levelBeh = 20;
                break;
            case 20: // goes to its target
                scale = Utilites.CurveValue3(scale, 0, 2);
                if (scale == 0) {
                    O_Gameplay.shortMessages = false;
                    Destroy(gameObject);
                    levelBeh = 30;
                }
                break;
            case 30:
                return;
        }
        // t is 1 − scale only while shrinking, so scale 0.25 puts the banner three quarters of the
        // way to its target; otherwise it sits at (x, y).
        float t = levelBeh == 20 ? 1 - scale : 0;
        transform.localPosition = new Vector3(x + (xTarget - x) * t, y + (yTarget - y) * t, 10);
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
