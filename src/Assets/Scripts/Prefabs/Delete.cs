// Delete: the counterpart of Create. Level removes the level (everything the level made is under it) and
// drops what it held (a device on the cursor, stopped time, a short message, a tip window); every caller then
// makes the next level or shows a menu. FieldPlane removes one field cell's object that another has replaced;
// an empty cell (tip 0, its O_FieldPlane.Start) with none in its place stays, hidden and without a collider:
// the editor shows it again (O_FieldPlane.Update) to paint there.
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
            if (o != null && o != f && o.ix == f.ix && o.iy == f.iy) { Destroy(obj); return; }
        }
        obj.renderer.enabled = false;
        Destroy(obj.GetComponent("BoxCollider"));
    }
}
