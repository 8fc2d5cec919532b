/*
 * Runs the level editor: a draggable window for level settings and modes, plus a preview object
 * that follows the cursor. Each frame Update makes sure the preview exists, then FieldEditor reads
 * the scroll wheel to pick currentGTip inside the range of the current editorMode, rebuilding the
 * preview when the choice changes. O_FieldPlane.OnMouseOver reads the static editorMode and
 * currentGTip to paint the grid. The S key saves and the R key reloads through O_Level.S_Level and
 * ReloadLevel.
 */
using UnityEngine;
using System;

public class O_Editor : MonoBehaviour {

    /// <summary>
    /// The preview under the cursor; Update recreates it whenever it is null.
    /// </summary>
    public GameObject editorHelper;

    public Rect windowRect = new Rect(0, 50, 180, 540);


    /// <summary>
    /// Read by O_FieldPlane as the value to paint.
    /// </summary>
    public static int currentGTip;
    /// <summary>
    /// Set by the window buttons: 0 Field, 1 Bonuses, 3 blocks and cells, 4 Pieces, 5 Ice.
    /// </summary>
    public static int editorMode = 0;
    /// <summary>
    /// Offset added in mode 3: 100, 200, 300 or 500 from the Blocks x1, x2, x3 and Cell buttons.
    /// </summary>
    private int blocksTip = 0;
    private int gtip = 0; //vremennoe tip
    /// <summary>
    /// The value the preview was last built for. The buttons set it to -9999, which differs from
    /// any value GetGTip returns, so the next frame rebuilds the preview.
    /// </summary>
    private int gtipOLD = 0;
    private int gtipOb = 0;


    void Update()
    {
        // Must run before FieldEditor, since M_EditorHelper moves the preview and needs it to
        // exist.
        if (editorHelper == null)
            C_EditorHelper(1, gtip);

        FieldEditor();

        if (Input.GetKeyDown(KeyCode.S))
            O_Level.S_Level();

        if (Input.GetKeyDown(KeyCode.R))
            ReloadLevel();

    }

    void FieldEditor(){

        M_EditorHelper();

        // The ranges are 101 to 112 for bonuses, 1 to 400 plus blocksTip for mode 3 (e.g.
        // blocksTip 200 and gtip 5 give 205), 1 to 9 for pieces, fixed 1 for ice, and 0 to 31
        // otherwise. The first C_EditorHelper argument passed per mode is 3, 4, 2, 2 and 1.
        switch(editorMode){
            case 1:
                gtip = GetGTip(gtip, 101, 112);
                if(gtip != gtipOLD){
                    gtipOLD = gtip;
                    Destroy(editorHelper);
                    C_EditorHelper(3, gtip);
                }
                currentGTip = gtip;
                break;

            case 3:
                 gtip = GetGTip(gtip, 1, 400);
                 if(gtip != gtipOLD){
                     gtipOLD = gtip;
                     Destroy(editorHelper);
                     C_EditorHelper(4, blocksTip + gtip);
                 }
                 currentGTip = blocksTip + gtip;
                break;

            case 4:
                gtip = GetGTip(gtip, 1, 9);
                if(gtip != gtipOLD){
                    gtipOLD = gtip;
                    Destroy(editorHelper);
                    C_EditorHelper(2, gtip);
                }
                currentGTip = gtip;
                break;

            case 5:
                gtip = 1;
                if (gtip != gtipOLD)
                {
                    gtipOLD = gtip;
                    Destroy(editorHelper);
                    C_EditorHelper(2, gtip);
                }
                currentGTip = gtip;
                break;

            default:
                gtip = GetGTip(gtip, 0, 31);
                if (gtip != gtipOLD)
                {
                    gtipOLD = gtip;
                    Destroy(editorHelper);
                    C_EditorHelper(1, gtip);
                }
                currentGTip = gtip;
                break;
        }


    }


    /// <summary>
    /// Builds the preview through O_Level.C_FieldObject, parents it to the editor at half scale and
    /// snaps it to the cursor. It also drops its collider, because at z - 2 it sits in front of the
    /// planes and would otherwise take their mouse events.
    /// </summary>
    void C_EditorHelper(int gtipOb, int gtip) // sozdayot object v privyazke k material after vibora 
    {
        editorHelper = O_Level.C_FieldObject(0, 0, gtipOb, gtip);
        editorHelper.name = "editorHelper";
        editorHelper.transform.parent = this.gameObject.transform;
        editorHelper.transform.localScale = new Vector3(0.5f, .5f, 0.5f); // vozvrashayet normal'niy size 
        M_EditorHelper(); //zakreplyaet ego za poziziey curora v dannoy scripte
        
        if (editorHelper.GetComponent("BoxCollider") != null) 
            Destroy(editorHelper.GetComponent("BoxCollider"));
    }

    void M_EditorHelper() // dvigayet editorHelper v pozizii curora
    {
        float cursorX, cursorY, cursorZ;

        cursorX = O_Cursor.cursor.transform.position.x;
        cursorY = O_Cursor.cursor.transform.position.y;
        cursorZ = O_Cursor.cursor.transform.position.z;

        // Two units nearer on z keeps the preview in front of the field.
        editorHelper.transform.position = new Vector3(cursorX, cursorY, cursorZ - 2);


        // In bonus mode only 103 and 104 set a rotation; other bonus values keep whatever rotation
        // the preview had.
        switch (editorMode)
        {
            case 1:
                switch (gtip)
                {
                    case 103:
                        editorHelper.transform.localEulerAngles = new Vector3(0, 180, 0);
                        break;

                    case 104:
                        editorHelper.transform.localEulerAngles = new Vector3(0, 0, 0);
                        break;
                    default:
                        break;
                }
                break;

            default: // vse ostal'nie cluchi

                editorHelper.transform.localEulerAngles = new Vector3(0, 0, 0);

                break;
        }

    }

    /// <summary>
    /// Adds the scroll delta times ten, truncated toward zero, and wraps past either bound to the
    /// opposite end. Example: range 1 to 9, gtip 9, delta 0.1 gives 10, which wraps to 1. A delta
    /// of 0.05 gives 0.5, which truncates to no change.
    /// </summary>
    int GetGTip(int gtip, int low, int high)
    {
        gtip = gtip + (int)(Input.GetAxis("Mouse ScrollWheel") * 10);
        if (gtip < low)
            gtip = high;
        if (gtip > high)
            gtip = low;

        return gtip;
    }

    // A number typed into a field; the old value while the text is no number (cleared, or a letter typed).
    static int Number(string text, float old)
    {
        int value;
        // The float parameter lets both int and float fields pass; the cast truncates, so 12.7
        // gives 12.
        return int.TryParse(text, out value) ? value : (int)old;
    }

    //klikabelnoye editorskoe okoshko
    void OnGUI()
    {
        // GUI.Window returns the rect after dragging, and storing it keeps the window where it was
        // moved.
        windowRect = GUI.Window(0, windowRect, DoMyWindow, "Level Options");
    }

    void DoMyWindow(int windowID)
    {
        int ypos;
        GUI.Box(new Rect(0, 0, 180, 700), string.Empty);  // osnovnoy fon

        //Box1
        GUI.Label(new Rect(10, 300, 40, 20), "TimeL");
        // Each field shows the current value and writes it back on every OnGUI pass, with input
        // capped at 25 characters.
        O_Level.timeLevel = Number(GUI.TextField(new Rect(50, 300, 34, 20), string.Empty + O_Level.timeLevel, 25), O_Level.timeLevel);
        GUI.Label(new Rect(90, 300, 40, 20), "Tips");
        O_Gameplay.tipTipsOnThisLevel = Number(GUI.TextField(new Rect(120, 300, 34, 20), string.Empty + O_Gameplay.tipTipsOnThisLevel, 25), O_Gameplay.tipTipsOnThisLevel);

        // tasks
        ypos = 320;
        GUI.Label(new Rect(10, ypos, 100, 20), "taskLevel1 Block");
        O_Level.taskLevel1 = Number(GUI.TextField(new Rect(120, ypos, 20, 20), string.Empty + O_Level.taskLevel1, 25), O_Level.taskLevel1);
        ypos = 340;
        GUI.Label(new Rect(10, ypos, 100, 20), "taskLevel2 Cell");
        O_Level.taskLevel2 = Number(GUI.TextField(new Rect(120, ypos, 20, 20), string.Empty + O_Level.taskLevel2, 25), O_Level.taskLevel2);
        ypos = 360;
        GUI.Label(new Rect(10, ypos, 100, 20), "taskLevel3_1_Tip");
        O_Level.taskLevel3_1_Tip = Number(GUI.TextField(new Rect(110, ypos, 20, 20), string.Empty + O_Level.taskLevel3_1_Tip, 25), O_Level.taskLevel3_1_Tip);
        O_Level.taskLevel3_1 = Number(GUI.TextField(new Rect(130, ypos, 40, 20), string.Empty + O_Level.taskLevel3_1, 25), O_Level.taskLevel3_1);
        ypos = 380;
        GUI.Label(new Rect(10, ypos, 100, 20), "taskLevel3_2_Tip");
        O_Level.taskLevel3_2_Tip = Number(GUI.TextField(new Rect(110, ypos, 20, 20), string.Empty + O_Level.taskLevel3_2_Tip, 25), O_Level.taskLevel3_2_Tip);
        O_Level.taskLevel3_2 = Number(GUI.TextField(new Rect(130, ypos, 40, 20), string.Empty + O_Level.taskLevel3_2, 25), O_Level.taskLevel3_2);
        ypos = 400;
        GUI.Label(new Rect(10, ypos, 100, 20), "taskLevel3_3_Tip");
        O_Level.taskLevel3_3_Tip = Number(GUI.TextField(new Rect(110, ypos, 20, 20), string.Empty + O_Level.taskLevel3_3_Tip, 25), O_Level.taskLevel3_3_Tip);
        O_Level.taskLevel3_3 = Number(GUI.TextField(new Rect(130, ypos, 40, 20), string.Empty + O_Level.taskLevel3_3, 25), O_Level.taskLevel3_3);
        
        //permit pieces
        ypos = 400;
        // Pieces and bonuses share rows starting at y 418 in steps of 18, with pieces at x 10 and
        // bonuses at x 90. These flags feed permitPiece and permitBonus, which SetRandomPieceTip
        // draws from.
        for (int k = 1; k <= 9; k++)
        {
            ypos = ypos + 18;
            O_Level.permitPiece[k] = GUI.Toggle(new Rect(10, ypos, 100, 30), O_Level.permitPiece[k], "Piece" + k.ToString());
        }

        //permit bonuses
        string pBonus = string.Empty;
        ypos = 400;
        for (int k = 1; k <= 12; k++)
        {
            ypos = ypos + 18;
            switch(k){
                case 1: pBonus = "Coin"; break;
                case 2: pBonus = "Bomb"; break;
                case 3: pBonus = "Petard Left"; break;
                case 4: pBonus = "Petard Right"; break;
                case 5: pBonus = "Weight"; break;
                case 6: pBonus = "Rainbow"; break;
                case 7: pBonus = "Lighting"; break;
                case 8: pBonus = "StopTime"; break;
                case 9: pBonus = "Pat Clover"; break;
                case 10: pBonus = "Pat Torch"; break;
                case 11: pBonus = "Pat Dagger"; break;
                case 12: pBonus = "Pat MStick"; break;

            }
            O_Level.permitBonus[k] = GUI.Toggle(new Rect(90, ypos, 100, 30), O_Level.permitBonus[k], pBonus);
        }


        // Saving reloads at once, so the field is rebuilt from what was saved.
        if (GUI.Button(new Rect(10, 35, 70, 30), "Save"))
        {
            O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
            O_Level.S_Level();
            ReloadLevel();
        }

        if (GUI.Button(new Rect(90, 35, 70, 30), "Reload"))
            ReloadLevel();


        // Each mode button resets gtip to 1 and forces a preview rebuild. Ice leaves blocksTip
        // untouched, since mode 5 does not read it.
        if (GUI.Button(new Rect(10, 130, 80, 20), "Field"))
        {
            editorMode = 0;
            gtipOLD = -9999;
            blocksTip = 0;
            gtip = 1;
        }

        if (GUI.Button(new Rect(90, 130, 80, 20), "Ice"))
        {
            editorMode = 5;
            gtipOLD = -9999;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 154, 80, 20), "Pieces"))
        {
            editorMode = 4;
            gtipOLD = -9999;
            blocksTip = 0;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 178, 80, 20), "Bonuses"))
        {
            editorMode = 1;
            gtipOLD = -9999;
            blocksTip = 0;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 202, 80, 20), "Blocks x1"))
        {
            editorMode = 3;
            gtipOLD = -9999;
            blocksTip = 100;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 222, 80, 20), "Blocks x2"))
        {
            editorMode = 3;
            gtipOLD = -9999;
            blocksTip = 200;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 242, 80, 20), "Blocks x3"))
        {
            editorMode = 3;
            gtipOLD = -9999;
            blocksTip = 300;
            gtip = 1;
        }

        if (GUI.Button(new Rect(10, 262, 80, 20), "Cell"))
        {
            editorMode = 3;
            gtipOLD = -9999;
            blocksTip = 500;
            gtip = 1;
        }


        // Called last so the controls above take their clicks before the rest of the window starts
        // a drag.
        GUI.DragWindow();
    }

    /// <summary>
    /// Rebuilds the level by deleting all level objects and creating them again.
    /// </summary>
    public static void ReloadLevel()
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
        Delete.Level();
        Create.Level();
    }

    void Start()
    {
        // Overrides the initial rect, placing the 700-tall window 200 pixels from the right screen
        // edge.
        windowRect = new Rect(Screen.width - 200, 10, 180, 700);
    }

}
