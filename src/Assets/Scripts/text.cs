/*
 * Loads the language text table from a plist file under O_Menu.pathApplicationData into textHash.
 * The "Tips" sub-table is exposed as tips. Load reads the file only on its first call and then
 * sets the window title on the Windows player. Later Load calls only recompute the path, so Reload
 * must be called to read the text again.
 */
using UnityEngine;
using System.Collections;

public class text : MonoBehaviour{

    public static System.Collections.Hashtable tips;
    public static System.Collections.Hashtable textHash = null;
    public static bool load;
    public static string pathToTextFile;

    public static void Reload(){
        // This needs Load to have run first, which creates textHash and sets pathToTextFile.
        PListSerializer.LoadPlistFromFile(pathToTextFile, textHash);		            
        tips = new System.Collections.Hashtable();
        tips = (System.Collections.Hashtable)textHash["Tips"];
    }
 
    public static void Load(){
		pathToTextFile = O_Menu.pathApplicationData+"/Load/Language/"+O_Menu.language+"/Text.plist";
        if(load == false){
			load = true;
            textHash = new System.Collections.Hashtable();
		
			PListSerializer.LoadPlistFromFile(pathToTextFile, textHash);		            
      
            tips = new System.Collections.Hashtable();
            tips = (System.Collections.Hashtable)textHash["Tips"];
			SetWindowTitle();
        }
    }

    public static void SetWindowTitle(){
        switch(Application.platform){            
            case RuntimePlatform.OSXEditor: 
            case RuntimePlatform.WindowsEditor: 
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.OSXPlayer: 
                break;
            case RuntimePlatform.WindowsPlayer: 
                // Set WindowTitle
                WinAPI.InitVar("          ");
                // The title comes from the "Title" entry of the loaded Tips table.
                WinAPI.SetTitle((string)tips["Title"]);
                break;
        }
     }
}
