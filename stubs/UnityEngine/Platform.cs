// Stand-in for Unity's player services: Time, Input, Screen, Application, Physics, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float time { get { return (float)Runtime.time; } }
        public static float deltaTime { get { return Runtime.deltaTime; } }
    }

    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsHeld = new HashSet<int>(), buttonsDown = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only "escape" is recognised here and any other name gives false, unlike Unity, which
        /// reads the key that the name stands for.
        /// </summary>
        public static bool GetKeyDown(string name) { return name == "escape" && GetKeyDown(KeyCode.Escape); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
        public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
        public static string inputString { get { return EngineHost.InputString ?? ""; } }
        /// <summary>
        /// Any other axis reads 0 here, unlike Unity, which reads the axes set up in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? EngineHost.ScrollWheel : 0; }
    }

    // Unity's numbering.
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    }

    public sealed class Screen
    {
        public static int width { get { return EngineHost.ScreenWidth; } }
        public static int height { get { return EngineHost.ScreenHeight; } }
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static Resolution[] resolutions { get { return new Resolution[6]; } }   // the game counts them
    }

    public struct Resolution { }

    public class AsyncOperation
    {
        internal bool done;
        internal AsyncOperation() { }
        public bool isDone { get { return done; } }
    }

    // Unity's numbering.
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public sealed class Application
    {
        static bool quitting, cancelled;
        internal static bool quitAgain;   // Quit asked from OnApplicationQuit: carried out at the next frame

        /// <summary>
        /// This is always Linux here, unlike Unity, which reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return EngineHost.DataPath ?? Path.Combine(AppContext.BaseDirectory, "Game_Data"); } }
        public static string persistentDataPath
        {
            get { return EngineHost.PersistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game"); }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void CancelQuit() { cancelled = true; }

        // OnApplicationQuit once to every live behaviour, then the run ends unless one of them called CancelQuit.
        public static void Quit()
        {
            if (quitting) { quitAgain = true; return; }
            quitting = true;
            cancelled = false;
            foreach (MonoBehaviour b in Runtime.behaviours.ToArray())
            {
                var onQuit = Runtime.HooksOf(b.GetType()).OnApplicationQuit;
                if (onQuit != null && b.awoken && !b.destroyed && Runtime.Live(b.go)) Runtime.Invoke(b, onQuit);
            }
            quitting = false;
            if (!cancelled) EngineHost.QuitRequested = true;
        }

        // Built at the end of the frame.
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            var op = new AsyncOperation();
            Runtime.loadQueue.Add(new KeyValuePair<string, AsyncOperation>(levelName, op));
            return op;
        }

        internal static void Reset()
        {
            quitting = quitAgain = false;
            targetFrameRate = -1;
            runInBackground = false;
            Screen.fullScreen = false;
            Screen.showCursor = true;
            AudioListener.pause = false;
        }
    }

    // The line hits the collider of what the pointer is on.
    public class Physics
    {
        /// <summary>
        /// The start and end points are ignored here and the hit is the first collider on the
        /// pointed object, whereas Unity tests the line against the colliders in the scene.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            if (!EngineHost.IsClickable(EngineHost.Pointed)) return false;
            foreach (Component c in EngineHost.Pointed.components)
                if (c is Collider collider)
                {
                    hitInfo.hit = collider;
                    return true;
                }
            return false;
        }
    }

    public struct RaycastHit
    {
        internal Collider hit;
        public Collider collider { get { return hit; } }
    }

    public sealed class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Values are kept only in memory here, unlike Unity, which keeps them between runs.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public sealed class Debug
    {
        public static void Log(object message) { EngineHost.Log.Add(message == null ? "Null" : message.ToString()); }
    }
}
