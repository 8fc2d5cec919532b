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
        public static void LoadScene(string name)
        {
            if (!SceneScripts.TryGetValue(name, out string[] table)) throw new ArgumentException("No scene '" + name + "' in EngineHost.SceneScripts");
            var sceneRoots = new Dictionary<string, GameObject>();
            var scripts = new List<MonoBehaviour>();
            Runtime.building = true;
            try
            {
                foreach (string entry in table)
                {
                    int colon = entry.LastIndexOf(':');
                    string path = colon < 0 ? entry : entry.Substring(0, colon), cls = colon < 0 ? "" : entry.Substring(colon + 1).Trim();
                    string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0) continue;
                    if (!sceneRoots.TryGetValue(parts[0], out GameObject root))
                        sceneRoots[parts[0]] = root = new GameObject(parts[0]) { sceneContent = true };
                    Transform t = root.tr.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (cls.Length == 0) continue;
                    Component c = t.go.AddComponent(cls);
                    if (c == null) { Runtime.Report(new TypeLoadException("Scene '" + name + "': no component class '" + cls + "'")); continue; }
                    Runtime.SerializedDefaults(c);
                    if (c is MonoBehaviour b) scripts.Add(b);
                }
            }
            finally { Runtime.building = false; }
            var starts = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts) if (!b.awoken && !b.destroyed) Runtime.Wake(b, starts);
            Runtime.sceneStarts.Add(starts);
        }

        // ---- the frame loop ----
        public static float FrameTime = 0.02f;           // Time.deltaTime; Time.time advances by it each frame

        // One frame: pending Starts, Update, coroutines, OnMouseOver/OnMouseDown, OnGUI, deferred destroys, scene loads, input edges cleared.
        public static void Frame()
        {
            Runtime.frame++;
            Runtime.time += (double)(decimal)FrameTime;   // 0.02f counts as 0.02: Time.time stays a round number
            Runtime.deltaTime = FrameTime;
            Runtime.RunStarts();
            Runtime.behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var update = Runtime.HooksOf(b.GetType()).Update;
                if (update != null && Runtime.Runs(b)) Runtime.Invoke(b, update);
            }
            Runtime.ResumeRoutines();
            if (IsClickable(Pointed))
                foreach (Component c in Pointed.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    Runtime.Hooks h = Runtime.HooksOf(b.GetType());
                    if (h.OnMouseOver != null) Runtime.Invoke(b, h.OnMouseOver);
                    if (h.OnMouseDown != null && Input.GetMouseButtonDown(0)) Runtime.Invoke(b, h.OnMouseDown);
                }
            GuiDrawn.Clear();
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var onGui = Runtime.HooksOf(b.GetType()).OnGUI;
                if (onGui == null || !Runtime.Runs(b)) continue;
                GUI.BeginCall();
                Runtime.Invoke(b, onGui);
            }
            GUI.pressed.Clear();
            GUI.typed.Clear();
            Runtime.ProcessDestroys();
            foreach (KeyValuePair<string, AsyncOperation> load in Runtime.loadQueue.ToArray())
            {
                Runtime.loadQueue.Remove(load);
                try { LoadScene(load.Key); } catch (ArgumentException e) { Runtime.Report(e); }
                load.Value.done = true;
            }
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
            InputString = "";
            ScrollWheel = 0;
        }

        // Frames until that much game time has passed or Quit was asked.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        // The window loses or gets back focus: OnApplicationFocus(focused) goes to every live behaviour, as the player sends it.
        public static void Focus(bool focused)
        {
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var m = Runtime.FindMessage(b.GetType(), "OnApplicationFocus", focused, true);
                if (m != null && b.awoken && !b.destroyed && Runtime.Live(b.go)) Runtime.Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { focused } : null);
            }
        }

        public static bool QuitRequested { get; internal set; } // set by Application.Quit (after OnApplicationQuit went to every behaviour once)

        // ---- input, set by the host before a Frame ----
        public static void KeyDown(KeyCode key) { Input.keysHeld.Add(key); Input.keysDown.Add(key); }  // GetKeyDown true for the next frame, GetKey until KeyUp
        public static void KeyUp(KeyCode key) { Input.keysHeld.Remove(key); }
        public static void MouseDown(int button) { Input.buttonsHeld.Add(button); Input.buttonsDown.Add(button); } // GetMouseButtonDown true for the next frame, GetMouseButton until MouseUp
        public static void MouseUp(int button) { Input.buttonsHeld.Remove(button); }
        public static Vector3 MousePosition;                // Input.mousePosition, screen pixels
        public static string InputString = "";              // Input.inputString for the next frame, then cleared
        public static float ScrollWheel;                    // Input.GetAxis("Mouse ScrollWheel") for the next frame, then cleared
        public static GameObject Pointed;                   // the object under the pointer (Physics.Linecast, OnMouseOver/OnMouseDown)
        public static int ScreenWidth = 1024, ScreenHeight = 768;   // Screen.width, Screen.height

        // ---- OnGUI: controls are named by their text; a TextField by the text of the Label drawn just before it ----
        // (in the same OnGUI call; a second TextField after the same Label is "LABEL 2", a third "LABEL 3"; none: "")
        public static List<string> GuiDrawn = new List<string>();   // what the last OnGUI pass drew, e.g. "Button Save", "Toggle Piece1 on", "TextField TimeL = 60"
        public static void GuiPress(string label) { GUI.pressed.Add(label); }                   // the Button or Toggle with that text answers pressed in the next pass
        public static void GuiType(string label, string text) { GUI.typed[label] = text; }     // the TextField named label returns text in the next pass

        // ---- what exists ----
        // Live root objects in the loaded scenes and those made at run time ("live" here: not destroyed; active or not).
        // Resources prefabs are templates outside the scene and not listed.
        public static IEnumerable<GameObject> Roots() { return Runtime.roots.FindAll(g => !g.destroyed); }
        public static bool IsLive(GameObject go) { return Runtime.Live(go); }   // not destroyed, and it and all its parents active
        // What Physics.Linecast and OnMouseOver/OnMouseDown take as pointed at: live, with a Collider (none is made blank
        // here), and not scaled to nothing in x or y (a collider of zero size can't be hit).
        public static bool IsClickable(GameObject go)
        {
            if (!Runtime.Live(go)) return false;
            Vector3 s = go.transform.lossyScale;
            if (s.x == 0 || s.y == 0) return false;
            foreach (Component c in go.components) if (c is Collider) return true;
            return false;
        }
        // What the player sees of it: live, not scaled to nothing, and its own material not fully transparent.
        public static bool IsSeen(GameObject go)
        {
            Vector3 s = go.transform.lossyScale;
            if (!Runtime.Live(go) || s.x == 0 || s.y == 0) return false;
            foreach (Component c in go.components) if (c is Renderer r && (object)r.shared != null && r.shared.color.a <= 0) return false;
            return true;
        }
        public static List<string> Log = new List<string>();       // Debug.Log and print (and exceptions from game code, "Exception: ...")
        public static List<Exception> Errors = new List<Exception>();   // exceptions thrown by game code (logged and skipped, as Unity does)
        public static string DataPath;                             // Application.dataPath (default: <program folder>/Game_Data)
        public static string PersistentDataPath;                   // Application.persistentDataPath (default: a per-user folder)
        public static void SeedRandom(int seed) { Random.rng = new System.Random(seed); }   // makes Random repeatable

        // Forget every object, scene, coroutine, input and time (tests start clean); the script tables stay.
        public static void Reset()
        {
            Runtime.Reset();
            foreach (Object asset in Resources.cache.Values) if (asset is GameObject prefab) Runtime.Kill(prefab, false); else asset.destroyed = true;
            Resources.cache.Clear();
            Shader.found.Clear();
            Input.keysHeld.Clear(); Input.keysDown.Clear(); Input.buttonsHeld.Clear(); Input.buttonsDown.Clear();
            MousePosition = Vector3.zero; InputString = ""; ScrollWheel = 0; Pointed = null;
            GuiDrawn.Clear(); GUI.pressed.Clear(); GUI.typed.Clear();
            Log.Clear(); Errors.Clear();
            QuitRequested = false;
            Application.Reset();
            PlayerPrefs.values.Clear();
        }
    }
}
