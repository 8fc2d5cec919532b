/*
 * Moves a cursor object to follow the mouse and works out what is under it with a linecast. It
 * publishes the hovered and clicked objects through static fields for other scripts. When the
 * hovered object changes, it plays a hover sound, and a left click plays a click sound. A click is
 * remembered for 0.2 s. On platforms other than 5, it switches between the system cursor and a
 * custom animated sprite according to O_Menu.customCursor.
 */
using UnityEngine;

public class O_Cursor : MonoBehaviour{
    public string whichCursor;
    public string whichCursorOLD;
    public string nameC;
    
    public static float globalClickedObjectTime;
    
    public static float wasClickTime;
    
    public static Transform cursorTransform;
    public Texture2D cursorDefaultTex;
    
    public static GameObject cursor;
    public static GameObject body;
    
    public static GameObject globalPickedObject;
    public static GameObject globalPickedObjectOLD;
    
    public static GameObject globalClickedObject;
    
    public static bool wasClick;
    
    void Update(){
        
        MoveCursor();
        // whichCursor is always "Default" here, so SetCursors runs again only on the first frame
        // or when O_Menu.customCursor changes.
        if(O_Menu.ourPlatform != 5)  {
                whichCursor = "Default"; 
                if(whichCursor!=whichCursorOLD || O_Menu.customCursor != O_Menu.customCursorOLD) {
                    whichCursorOLD = whichCursor;
                    O_Menu.customCursorOLD = O_Menu.customCursor;  
                    SetCursors(whichCursor);
                }
                CursorTexAnim(whichCursor);
        }
        // wasClick stays true for 0.2 s after a click. globalClickedObject is cleared 0.2 s after
        // the last click that hit an object.
        if(Time.time-wasClickTime > 0.2f) wasClick = false;
        if(Time.time-globalClickedObjectTime > 0.2f) globalClickedObject = null;
        // MoveCursor has already run this frame, so the click uses the current hovered object.
        if (Input.GetMouseButtonDown(0)){        
           wasClick = true;
            wasClickTime = Time.time;
            globalClickedObject = globalPickedObject;
            if(globalPickedObject != null){
                    globalClickedObjectTime = Time.time;
                    if(globalPickedObject.tag != "fieldObject"){
                           if (O_M_Intro.introHave) O_M_Intro.soundSource.PlayOneShot(O_M_Intro.menu_MC);
                            else if(O_Audio.menu_MC != null) O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
                    }
            }
        }
    }
    
    private void SetCursors(string whichCursor){
        switch(O_Menu.ourPlatform){
            case 5:
                body.renderer.enabled = false;
                Screen.showCursor = false;
                // On platform 5 the sprite is always hidden. The system cursor stays visible when
                // O_Menu.ourPlatformD is not 5.
                if(O_Menu.ourPlatformD != 5){
                                Screen.showCursor = true;

                }
                break;
            default:
                            // Exactly one of the two is visible: the system cursor or the custom
                            // sprite.
                            Screen.showCursor = !O_Menu.customCursor;
                            body.renderer.enabled = O_Menu.customCursor;
                break;
        }
    }
    
     
    private void MoveCursor(){
        float screenWidth = (float)Screen.width;
        float screenHeight = (float)Screen.height;
        Vector3 mousePosInput;
        mousePosInput.x = -Input.mousePosition.x;  
        mousePosInput.y = Input.mousePosition.y;
        
        const float distanceFromcamera = 3.84f;
        
        // This is the half-width in local units, found by scaling 3.84 by the aspect ratio.
        float camHeight = (screenWidth / screenHeight) * distanceFromcamera; 
        // The x value is negated first, which mirrors the position around zero. At 1920x1080,
        // camHeight is about 6.83. Mouse x=960 gives posX=0, x=0 gives +6.83, and x=1920 gives
        // -6.83.
        float posX = 2*camHeight+(mousePosInput.x-screenWidth/2)/(screenWidth/2)*(camHeight); 
        // Mouse y=0 gives -3.84 and y=Screen.height gives +3.84.
        float posY = (mousePosInput.y-screenHeight/2)/(screenHeight/2)*distanceFromcamera; 
        
        cursorTransform.localPosition = new Vector3(posX, posY, 1.0f);        
       
        Vector3 origin;  
        Vector3 target;       
        origin = cursorTransform.position;
        target = new Vector3(cursorTransform.position.x, cursorTransform.position.y,cursorTransform.position.z-20);
        
        globalPickedObject = null;
          
        RaycastHit hit;
        // The line runs 20 units toward -z from the cursor. Only the first collider it hits
        // counts, and when nothing is hit the value stays null.
        if(Physics.Linecast(origin,target,out hit)) globalPickedObject = hit.collider.gameObject;

        if(globalPickedObject != globalPickedObjectOLD){
            globalPickedObjectOLD = globalPickedObject;
            if(globalPickedObject != null){
                // No hover sound plays while O_Menu.findMenuObClonesVar is true or for objects
                // tagged fieldObject. The intro's audio source takes priority when one exists.
                if(!O_Menu.findMenuObClonesVar){
                        if(globalPickedObject.tag != "fieldObject"){
                                if (O_M_Intro.introHave) O_M_Intro.soundSource.PlayOneShot(O_M_Intro.menu_MM);
                                else if(O_Audio.menu_MM != null) O_Audio.soundSource.PlayOneShot(O_Audio.menu_MM);
                        }
                }
            }
        }
    }
    
    private void CursorTexAnim(string whichCursor){  
        GameObject neededObject = cursorTransform.Find("Cursor").gameObject;
        const float  TILE_COUNT_X = 16;
        const float  TILE_COUNT_Y = 1;
        const float fps = 18;

        // This changes the shared material, so the texture and frame offset apply to every
        // renderer using it.
        neededObject.renderer.sharedMaterial.mainTexture = cursorDefaultTex;
        neededObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        const float FRAME_COUNT = TILE_COUNT_X * TILE_COUNT_Y;
        // The strip holds 16 frames played at 18 fps, looping about every 0.89 s. For example,
        // t=2.0 gives 36 % 16 = 4, so the offset is (0.25, 0).
        float index = Mathf.Floor(Time.time * fps);
        index = index % (FRAME_COUNT);
        
        Vector2 scale = new Vector2(1.0f / TILE_COUNT_X, 1.0f / TILE_COUNT_Y);
        float offsetX = Mathf.Floor(index % TILE_COUNT_X);                                                   
        float offsetY = Mathf.Floor(index / TILE_COUNT_X);                                                   
        Vector2 offset = new Vector2(offsetX * scale.x, 1.0f - scale.y - offsetY * scale.y);
                                                                
        neededObject.renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);             
        neededObject.renderer.sharedMaterial.SetTextureScale("_MainTex", scale);              
    }
    
    void Start(){
        cursor = gameObject;
        cursorTransform = cursor.transform;
         // These static references are set here. Update depends on them, and Unity runs Start
         // before the first Update.
         body = cursorTransform.Find("Cursor").gameObject;
        cursorDefaultTex = (Texture2D) Resources.Load("Menu/Cursor/Cursor_Default");       
        SetCursors(whichCursor);  
    }
}
