// O_ParticleFlyScore: the glint Create.FlyScore sends from the field to the score (O_M_Console.scorePivot);
// it removes itself there.
using UnityEngine;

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
