// Removes the level, or a field cell another has replaced.
using UnityEngine;

public class Delete : MonoBehaviour {
    public static void Level() {
        Destroy(O_Gameplay.level);
        O_Gameplay.cursorMagicDeviceTip = 0;
        O_Gameplay.timeFreeze = false;
        O_Gameplay.shortMessages = false;
        O_Menu.tipsHave = false;
    }

    public static void FieldPlane(GameObject obj) {
        O_FieldPlane f = obj.GetComponent("O_FieldPlane") as O_FieldPlane;
        foreach (Transform c in O_Level.levelTransform) {
            O_FieldPlane o = c.GetComponent("O_FieldPlane") as O_FieldPlane;
            if (o != null && o != f && o.ix == f.ix && o.iy == f.iy) {
                Destroy(obj);
                return;
            }
        }
        // an empty cell stays hidden, for the editor
        obj.renderer.enabled = false;
        Destroy(obj.GetComponent("BoxCollider"));
    }
}
