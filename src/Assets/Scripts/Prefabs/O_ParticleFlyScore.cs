// A glint flying to the score (Create.FlyScore).
using UnityEngine;

/// <summary>
/// Each frame it closes 5·deltaTime of its gap to the console's score pivot. Within 0.3 units it
/// plays the score sound and goes.
/// </summary>
public class O_ParticleFlyScore : MonoBehaviour {
    void Update() {
        Transform target = O_M_Console.scorePivot.transform;
        transform.position = Vector3.Lerp(transform.position, target.position, 5 * Time.deltaTime);
        if (Vector3.Distance(transform.position, target.position) < 0.3f) {
            O_Audio.SoundFlyObjectScore();
            Destroy(gameObject);
        }
    }
}
