// Stand-in for the Unity player's own side: what the host program (stubs/Host) and the tests use to
// drive the engine stand-in. Not part of Unity's API; the game's scripts never call it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // ---- scenes and prefabs (filled by the host before the first LoadScene) ----

        // Scene name -> its script table, in Awake/Start order. Each entry is "PATH:Class", PATH an absolute
        // object path such as "/_Menu/M_Options" (objects along it are made as blank scene content) and Class
        // a game class found by name. Build scene 0 is named "0".
        public static Dictionary<string, string[]> SceneScripts = new Dictionary<string, string[]>();

        // Resources path -> the game scripts on that prefab: "Class" for the prefab's root, "Child/Path:Class"
        // for a child. Paths not listed are blank prefabs (scene content).
        public static Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>();

        // Loads a scene now: builds its objects from SceneScripts, runs every Awake in table order, and queues
        // every Start (table order) to run before any Update of that scene. Application.LoadLevelAdditiveAsync
        // asks for this at the end of the current frame.
        public static void LoadScene(string name) { throw new NotImplementedException(); }

        // ---- the frame loop ----
        public static float FrameTime = 0.02f;           // Time.deltaTime; Time.time advances by it each frame
        public static void Frame() { throw new NotImplementedException(); }            // one frame: pending Starts, Update, coroutines, OnMouseOver/OnMouseDown, OnGUI, deferred destroys, scene loads, input edges cleared
        public static void Run(float seconds) { throw new NotImplementedException(); } // frames until that much game time has passed or Quit was asked
        public static bool QuitRequested { get; internal set; } // set by Application.Quit (after OnApplicationQuit went to every behaviour once)

        // ---- input, set by the host before a Frame ----
        public static void KeyDown(KeyCode key) { throw new NotImplementedException(); }  // GetKeyDown true for the next frame, GetKey until KeyUp
        public static void KeyUp(KeyCode key) { throw new NotImplementedException(); }
        public static void MouseDown(int button) { throw new NotImplementedException(); } // GetMouseButtonDown true for the next frame, GetMouseButton until MouseUp
        public static void MouseUp(int button) { throw new NotImplementedException(); }
        public static Vector3 MousePosition;                // Input.mousePosition, screen pixels
        public static string InputString = "";              // Input.inputString for the next frame, then cleared
        public static float ScrollWheel;                    // Input.GetAxis("Mouse ScrollWheel") for the next frame, then cleared
        public static GameObject Pointed;                   // the object under the pointer (Physics.Linecast, OnMouseOver/OnMouseDown)

        // ---- OnGUI: controls are named by their text; a TextField by the text of the Label drawn just before it ----
        public static List<string> GuiDrawn = new List<string>();   // what the last OnGUI pass drew, e.g. "Button Save", "Toggle Piece1 on", "TextField TimeL = 60"
        public static void GuiPress(string label) { throw new NotImplementedException(); }              // the Button or Toggle with that text answers pressed in the next pass
        public static void GuiType(string label, string text) { throw new NotImplementedException(); }  // the TextField named label returns text in the next pass

        // ---- what exists ----
        public static IEnumerable<GameObject> Roots() { throw new NotImplementedException(); }   // live root objects in the loaded scenes and those made at run time
        public static List<string> Log = new List<string>();       // Debug.Log and print
        public static string DataPath;                             // Application.dataPath (default: <program folder>/Game_Data)
        public static string PersistentDataPath;                   // Application.persistentDataPath (default: a per-user folder)
        public static void Reset() { throw new NotImplementedException(); } // forget every object, scene, coroutine, input and time (tests start clean)
    }
}
