/*
 * Places this object under the mouse pointer in the level's local coordinates each frame and hides
 * it when O_Menu.ourPlatform is 5. ApplyDamage destroys it.
 */
using UnityEngine;

public class O_CursorMagicDevices : MonoBehaviour
{

    public int tip = 0;
    public float offsetX;
    public float offsetY;

    private Transform goTransform;

    void Update()
    {

        Vector3 this_pos = new Vector3();
        this_pos.x = -Input.mousePosition.x;
        this_pos.y = Input.mousePosition.y;

        float wdth = Screen.width;
        float hght = Screen.height;
        float screen_height = 3.84F;
        float screen_width = wdth / hght * screen_height;

        // Maps the mouse into units where the screen spans 3.84 each way vertically from centre,
        // with width scaled by the aspect ratio. With x negated, the horizontal centre gives posX
        // 0 and the left edge gives screen_width.
        float posX = 2.0f * screen_width + ((this_pos.x - wdth / 2) / (wdth / 2) * screen_width);
        float posY = ((this_pos.y - hght / 2) / (hght / 2) * screen_height);

        float levelX = O_Gameplay.level.transform.position.x;
        float levelY = O_Gameplay.level.transform.position.y;
        float levelScale = O_Gameplay.level.transform.localScale.x;

        // Subtracting the level's position and dividing by its x scale converts to level-local
        // space, followed by a 0.25 offset.
        goTransform.localPosition = new Vector3(posX / levelScale - levelX / levelScale + 0.25f / levelScale, posY / levelScale - levelY / levelScale + 0.25f / levelScale, 12);

        if (O_Menu.ourPlatform == 5)
            renderer.enabled = false;
        else
            renderer.enabled = true;

    }

    void ApplyDamage()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        // Cached here and used by Update on every frame.
        goTransform = gameObject.transform;
    }

}
