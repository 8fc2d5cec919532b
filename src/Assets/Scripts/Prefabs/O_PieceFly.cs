// A piece flying to the magic device it charges (Create.PieceFly).
using UnityEngine;

/// <summary>
/// Each frame it closes 5·deltaTime of its gap to targetTr, which must be set first. On arriving
/// within 0.3 units it adds 5 to the counter chosen by tip (2 flower, 3 leaf, 4 clover, any other
/// tip nothing), plays Dev05_P and goes.
/// </summary>
public class O_PieceFly : MonoBehaviour {
    public int tip;
    public float targetY;
    public Transform targetTr;

    void Update() {
        transform.position = Vector3.Lerp(transform.position, targetTr.position, 5 * Time.deltaTime);
        if (Vector3.Distance(transform.position, targetTr.position) < 0.3f) {
            switch (tip) {
                case 2:
                    O_Gameplay.amountFlower += 5;
                    break;
                case 3:
                    O_Gameplay.amountLeaf += 5;
                    break;
                case 4:
                    O_Gameplay.amountClover += 5;
                    break;
            }
            O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
            Destroy(gameObject);
        }
    }
}
