/*
 * Provides one shared settings object for the Antares tools; the static getters lazily locate one
 * in the scene, or create a new "AntaresController" GameObject, before reading its fields.
 */
using UnityEngine;


[AddComponentMenu("Antares/Central Controller")]
[ExecuteInEditMode]
public class AntaresAddonController : MonoBehaviour
{
    public static AntaresAddonController thisScript;
    public int maxDescLinesCount = 1024;
    public bool freeMemoryOnPlay = true;


    public static AntaresAddonController InitController()
    {
        if (thisScript != null) return thisScript;
        AntaresAddonController finder = FindObjectOfType(typeof(AntaresAddonController)) as AntaresAddonController;
        if (finder != null)
            thisScript = finder; 
        else
        {
            var con = new GameObject("AntaresController");
            thisScript = con.AddComponent<AntaresAddonController>();
        }
        return thisScript;
    }

    public static bool FreeMemoryOnPlay()
    {
        // Unity's bool conversion also treats a destroyed controller as missing, so it is looked
        // up or recreated again.
        if (!thisScript) InitController();
        return thisScript.freeMemoryOnPlay;
    }
    public static int GetDescCount()
    {
        if (!thisScript) InitController();
        return thisScript.maxDescLinesCount;
    }
}
