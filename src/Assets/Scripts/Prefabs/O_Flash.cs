// O_Flash: a sparkle of the menus (Create.Flash: a plane with mat.flash, scale 0, tag "particle"); part 5
// (bonuses and effects). Written already because the main menu makes them from its first screen:
// it swells, turns and shrinks, then removes itself; Utilites.D_Particles clears it with ApplyDamage.
using UnityEngine;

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
