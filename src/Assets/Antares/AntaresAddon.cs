/*
 * Stores per-object editor data (foldout flags, a hierarchy-hide flag, note text and extra tags);
 * at play start the note is emptied if the central controller's freeMemoryOnPlay is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AntaresAddon : MonoBehaviour
{
    public bool descFoldout;
    public bool multiTagFoldout;
    public bool hideInHierarchy;
    public string objectDescription = "Write your note here";
    public Vector2 descriptionScroll = new Vector2();
    public List<string> multitags = new List<string>();


    void Start()
    {
        if (AntaresAddonController.FreeMemoryOnPlay())
            objectDescription = string.Empty;
    }

}
