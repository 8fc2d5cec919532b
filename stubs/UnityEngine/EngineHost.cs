// Stand-in for the Unity player's own side, which the host and the tests drive (not Unity API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Scene name -> "PATH:Class" entries in Awake order ("/_Menu/M_Options:O_M_Options"); build scene 0 is "0".
        public static Dictionary<string, string[]> SceneScripts = new Dictionary<string, string[]>();

        // Resources path -> "Class" for the root, "Child/Path:Class" for a child.
        public static Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>();

        // Builds a scene now: Awakes in table order, its Starts before any of its Updates.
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
                    if (c == null)
                    {
                        Runtime.Report(new TypeLoadException("Scene '" + name + "': no component class '" + cls + "'"));
                        continue;
                    }
                    Runtime.SerializedDefaults(c);
                    if (c is MonoBehaviour b) scripts.Add(b);
                }
            }
            finally { Runtime.building = false; }
            var starts = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts) if (!b.awoken && !b.destroyed) Runtime.Wake(b, starts);
            Runtime.sceneStarts.Add(starts);
        }

        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, where Time.deltaTime follows the real
        /// time each frame took.
        /// </summary>
        public static float FrameTime = 0.02f;           // Time.deltaTime

        // Starts, Update, coroutines, mouse messages, OnGUI, destroys, scene loads.
        public static void Frame()
        {
            if (Application.quitAgain) { Application.quitAgain = false; Application.Quit(); }
            Runtime.frame++;
            Runtime.time += (double)(decimal)FrameTime;   // Time.time stays a round number
            Runtime.deltaTime = FrameTime;
            Runtime.RunStarts();
            Runtime.behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var update = Runtime.HooksOf(b.GetType()).Update;
                if (update != null && Runtime.Runs(b)) Runtime.Invoke(b, update);
            }
            Runtime.ResumeRoutines();
            // Only OnMouseOver, and OnMouseDown for the left button, reach the pointed object
            // here. Unity also sends OnMouseEnter, OnMouseExit, OnMouseUp and OnMouseDrag, and
            // this frame calls none of them.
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
                try { LoadScene(load.Key); }
                catch (ArgumentException e) { Runtime.Report(e); }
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

        // OnApplicationFocus to every live behaviour.
        public static void Focus(bool focused)
        {
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var m = Runtime.FindMessage(b.GetType(), "OnApplicationFocus", focused, true);
                if (m != null && b.awoken && !b.destroyed && Runtime.Live(b.go)) Runtime.Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { focused } : null);
            }
        }

        public static bool QuitRequested { get; internal set; } // by Application.Quit

        // Input for the next frame: a key or button is down for one frame, held until up.
        public static void KeyDown(KeyCode key)
        {
            Input.keysHeld.Add(key);
            Input.keysDown.Add(key);
        }
        public static void KeyUp(KeyCode key) { Input.keysHeld.Remove(key); }
        public static void MouseDown(int button)
        {
            Input.buttonsHeld.Add(button);
            Input.buttonsDown.Add(button);
        }
        public static void MouseUp(int button) { Input.buttonsHeld.Remove(button); }
        public static Vector3 MousePosition;                // screen pixels
        public static string InputString = "";              // for one frame
        public static float ScrollWheel;                    // for one frame
        public static GameObject Pointed;                   // the object under the pointer
        public static int ScreenWidth = 1024, ScreenHeight = 768;

        // OnGUI controls go by their text; a TextField by the Label before it ("LABEL 2" for a second one).
        public static List<string> GuiDrawn = new List<string>();   // the last OnGUI pass, e.g. "Button Save"
        public static void GuiPress(string label) { GUI.pressed.Add(label); }
        public static void GuiType(string label, string text) { GUI.typed[label] = text; }

        // Not destroyed roots, active or not; prefabs are not listed.
        public static IEnumerable<GameObject> Roots() { return Runtime.roots.FindAll(g => !g.destroyed); }
        public static bool IsLive(GameObject go) { return Runtime.Live(go); }
        // Live, with a Collider, not scaled to nothing.
        public static bool IsClickable(GameObject go)
        {
            if (!Runtime.Live(go)) return false;
            Vector3 s = go.transform.lossyScale;
            if (s.x == 0 || s.y == 0) return false;
            foreach (Component c in go.components) if (c is Collider) return true;
            return false;
        }
        // Live, not scaled to nothing, not fully transparent.
        public static bool IsSeen(GameObject go)
        {
            Vector3 s = go.transform.lossyScale;
            if (!Runtime.Live(go) || s.x == 0 || s.y == 0) return false;
            foreach (Component c in go.components) if (c is Renderer r && (object)r.shared != null && r.shared.color.a <= 0) return false;
            return true;
        }
        public static List<string> Log = new List<string>();       // Debug.Log, print and exceptions
        public static List<Exception> Errors = new List<Exception>();   // exceptions from game code
        public static string DataPath;                             // Application.dataPath (null: the default)
        public static string PersistentDataPath;                   // Application.persistentDataPath (null: the default)
        public static void SeedRandom(int seed) { Random.rng = new System.Random(seed); }

        // Everything but the script tables, as a new run has it.
        public static void Reset()
        {
            Runtime.Reset();
            foreach (Object asset in Resources.cache.Values)
            {
                if (asset is GameObject prefab) Runtime.Kill(prefab, false);
                else asset.destroyed = true;
            }
            Resources.cache.Clear();
            Shader.found.Clear();
            Input.keysHeld.Clear();
            Input.keysDown.Clear();
            Input.buttonsHeld.Clear();
            Input.buttonsDown.Clear();
            MousePosition = Vector3.zero;
            InputString = "";
            ScrollWheel = 0;
            Pointed = null;
            GuiDrawn.Clear();
            GUI.pressed.Clear();
            GUI.typed.Clear();
            Log.Clear();
            Errors.Clear();
            QuitRequested = false;
            Application.Reset();
            PlayerPrefs.values.Clear();
        }
    }
}
