// Delete: the counterpart of Create. Level removes the level (everything the level made is under it) and
// drops what it held (a device on the cursor, stopped time, a short message, a tip window); every caller then
// makes the next level or shows a menu. FieldPlane removes one field cell's object, replaced or empty.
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
        Destroy(obj);
    }
}
