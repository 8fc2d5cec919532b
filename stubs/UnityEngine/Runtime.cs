// Stand-in for the Unity player's internals (not Unity API): objects, lifecycle, coroutines, destroys, classes by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the simulated player's state in static lists and drives it. Objects wake through
    /// WakeTree or Wake into a start queue, and RunStarts runs Start for each loaded scene's batch
    /// first, then for pending behaviours that are enabled and live. Coroutines step once at start
    /// and then resume through ResumeRoutines, and queued destroys run once their time is reached.
    /// Reset marks the old hierarchies destroyed without OnDestroy callbacks and clears every list.
    /// </summary>
    internal static class Runtime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();     // Update order
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();   // awoken, not started
        internal static readonly List<List<MonoBehaviour>> sceneStarts = new List<List<MonoBehaviour>>(); // per loaded scene
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
        internal static double time;
        internal static float deltaTime = 0.02f;
        internal static int frame;
        internal static bool building;   // a scene is being built: Awake waits

        // Not destroyed, not in a prefab, it and its parents active.
        internal static bool Live(GameObject go)
        {
            if ((object)go == null || go.destroyed) return false;
            for (Transform t = go.tr; (object)t != null; t = t.p)
                if (!t.go.activeSelf || ((object)t.p == null && t.go.prefab)) return false;
            return true;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].tr);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.go.destroyed || !t.go.activeSelf) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static Transform MakeChild(Transform parent, string name)
        {
            var go = new GameObject(name, false) { sceneContent = true };
            go.tr.p = parent;
            parent.children.Add(go.tr);
            return go.tr;
        }

        internal sealed class Hooks { internal MethodInfo Awake, Start, Update, OnGUI, OnMouseOver, OnMouseDown, OnApplicationQuit, OnDestroy; }
        static readonly Dictionary<Type, Hooks> hooks = new Dictionary<Type, Hooks>();

        // Without parameters, public or private, in the class or its game base classes.
        internal static Hooks HooksOf(Type t)
        {
            if (!hooks.TryGetValue(t, out Hooks h))
                hooks[t] = h = new Hooks
                {
                    Awake = Hook(t, "Awake"), Start = Hook(t, "Start"), Update = Hook(t, "Update"), OnGUI = Hook(t, "OnGUI"),
                    OnMouseOver = Hook(t, "OnMouseOver"), OnMouseDown = Hook(t, "OnMouseDown"),
                    OnApplicationQuit = Hook(t, "OnApplicationQuit"), OnDestroy = Hook(t, "OnDestroy"),
                };
            return h;
        }

        static MethodInfo Hook(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name, object value, bool hasValue)
        {
            string key = type.FullName + "." + name + "/" + (hasValue ? value?.GetType().FullName ?? "null" : "");
            if (messages.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo none = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) none = none ?? m;
                    else if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        found = m;
                        break;
                    }
                }
            return messages[key] = found ?? none;
        }

        // An exception is logged and the frame goes on, as in Unity.
        internal static void Invoke(Component c, MethodInfo m, object[] args = null)
        {
            try
            {
                if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour b) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
        }

        internal static void Report(Exception e)
        {
            EngineHost.Errors.Add(e);
            EngineHost.Log.Add("Exception: " + e);
        }

        internal static void Wake(MonoBehaviour b, List<MonoBehaviour> startQueue)
        {
            b.awoken = true;
            MethodInfo awake = HooksOf(b.GetType()).Awake;
            if (awake != null) Invoke(b, awake);
            startQueue.Add(b);
        }

        // Awake for the live components under go that have not had it.
        internal static void WakeTree(GameObject go)
        {
            if (!building && Live(go)) WakeRec(go.tr);
        }

        static void WakeRec(Transform t)
        {
            foreach (Component c in t.go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed && Live(t.go)) Wake(b, pendingStart);
            foreach (Transform child in t.children.ToArray())
                if (child.go.activeSelf && !child.go.destroyed) WakeRec(child);
        }

        static void DoStart(MonoBehaviour b)
        {
            b.started = true;
            MethodInfo start = HooksOf(b.GetType()).Start;
            if (start != null) Invoke(b, start);
        }

        // A loaded scene's Starts all first; then the others that are live.
        internal static void RunStarts()
        {
            while (sceneStarts.Count > 0)
            {
                List<MonoBehaviour> batch = sceneStarts[0];
                sceneStarts.RemoveAt(0);
                foreach (MonoBehaviour b in batch) if (!b.destroyed && !b.started) DoStart(b);
            }
            bool ran = true;
            while (ran)
            {
                ran = false;
                foreach (MonoBehaviour b in pendingStart.ToArray())
                {
                    if (b.destroyed || b.started)
                    {
                        pendingStart.Remove(b);
                        continue;
                    }
                    if (!b.enabled || !Live(b.go)) continue;
                    pendingStart.Remove(b);
                    DoStart(b);
                    ran = true;
                }
            }
        }

        internal static bool Runs(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && Live(b.go); }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal object wait;
            internal Coroutine handle;
            internal int frame;
        }

        // To the first yield now, then once a frame after Update; a yielded Coroutine or AsyncOperation is waited for.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var handle = new Coroutine();
            if (steps == null || !Live(owner.go))
            {
                if (steps != null) Debug.Log("Error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                handle.done = true;
                return handle;
            }
            var r = new Routine { owner = owner, steps = steps, handle = handle };
            if (Step(r)) routines.Add(r);
            return handle;
        }

        static bool Step(Routine r)
        {
            r.frame = frame;
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            r.wait = more ? r.steps.Current : null;
            if (!more) r.handle.done = true;
            return more;
        }

        internal static void ResumeRoutines()
        {
            Routine[] list = routines.ToArray();
            for (bool stepped = true; stepped;)   // a finished nested coroutine lets its caller go on
            {
                stepped = false;
                foreach (Routine r in list)
                {
                    if (r.handle.done || r.frame == frame) continue;
                    if (r.owner.destroyed || !Live(r.owner.go))
                    {
                        r.handle.done = true;
                        stepped = true;
                        continue;
                    }
                    if (r.wait is Coroutine c && !c.done) continue;
                    if (r.wait is AsyncOperation op && !op.isDone) continue;
                    Step(r);
                    stepped = true;
                }
            }
            routines.RemoveAll(r => r.handle.done);
        }

        internal static void ProcessDestroys()
        {
            while (true)
            {
                var due = destroyQueue.FindAll(d => d.Value <= time + 1e-6);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(d => d.Value <= time + 1e-6);
                foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Transform t = go.tr;
                if ((object)t.p != null)
                {
                    t.p.children.Remove(t);
                    if (go.sceneContent && t.p.go.sceneContent) (t.p.go.goneChildren ??= new HashSet<string>()).Add(go.name);
                }
                else roots.Remove(go);
                Kill(go, true);
            }
            else if (o is Transform) Debug.Log("Error: Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                CallOnDestroy(c);
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c.go.sceneContent) (c.go.goneKinds ??= new HashSet<string>()).Add(c.GetType().Name);
            }
            else o.destroyed = true;
        }

        // Marks a hierarchy destroyed.
        internal static void Kill(GameObject go, bool callbacks)
        {
            foreach (Transform child in go.tr.children.ToArray()) Kill(child.go, callbacks);
            foreach (Component c in go.components.ToArray())
            {
                if (callbacks) CallOnDestroy(c);
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        static void CallOnDestroy(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && !b.destroyed)
            {
                MethodInfo m = HooksOf(b.GetType()).OnDestroy;
                if (m != null) Invoke(b, m);
            }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static bool loadedAll;

        // An engine or game class; the first miss loads the assemblies beside the program.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = Scan(name);
            if (t == null && !loadedAll)
            {
                loadedAll = true;
                foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { Assembly.Load(AssemblyName.GetAssemblyName(file)); } catch (Exception) { }
                t = Scan(name);
            }
            if (t != null || loadedAll) types[name] = t;
            return t;
        }

        static Type Scan(string name)
        {
            Assembly engine = typeof(Component).Assembly;
            Type t = engine.GetType("UnityEngine." + name);
            if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == engine || a.IsDynamic || Array.Find(a.GetReferencedAssemblies(), n => n.Name == engine.GetName().Name) == null) continue;
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
                foreach (Type x in ts) if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) return x;
            }
            return null;
        }

        // GUIStyle fields are made, as Unity's serializer does.
        internal static void SerializedDefaults(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
        }

        internal static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Kill(go, false);
            roots.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            sceneStarts.Clear();
            routines.Clear();
            destroyQueue.Clear();
            loadQueue.Clear();
            time = 0;
            frame = 0;
            deltaTime = EngineHost.FrameTime;
            building = false;
        }
    }
}
