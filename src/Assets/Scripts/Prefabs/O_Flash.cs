// A sparkle (Create.Flash): swells, turns, shrinks and goes.
using UnityEngine;

/// <summary>
/// Start stamps the creation time and zero scale. Each Update eases the scale toward 1 for the
/// first quarter second and toward 0 after that, spinning it 90 degrees a second about z.
/// </summary>
public class O_Flash : MonoBehaviour {
    public float timeCr = 0;
    public float timeLife = 0;
    public float scale = 0;
    public float scaleD = 0;

    void Update() {
        timeLife = Time.time - timeCr;
        if (timeLife < 0.25f) {
            scaleD = 1.0f;
        }
        else {
            scaleD = 0.0f;
        }
        scale = Utilites.CurveValue3(scale, scaleD, 4.0f);
        transform.localScale = new Vector3(scale, scale, scale);
        transform.Rotate(0, 0, 90 * Time.deltaTime);
        // Removed only after the quarter second, once the scale has eased to exactly 0.
        if (timeLife > 0.25f && scale == 0) {
            Destroy(gameObject);
        }
    }

    void Start() {
        timeCr = Time.time;
        scale = 0;
    }

    void ApplyDamage(float damage) {
        Destroy(gameObject);
    }
}
