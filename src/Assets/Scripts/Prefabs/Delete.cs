// Delete: the counterpart of Create, removing the level and field cells. Its behaviour comes with
// part 4 (match level); for now it holds only the members its callers use.
using UnityEngine;

public class Delete : MonoBehaviour {
    public static void Level() {
    }

    public static void FieldPlane(GameObject obj) {
    }
}
