// Stand-in for GameObject, Component, Behaviour, MonoBehaviour and Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps components in one list per object and also registers each MonoBehaviour with Runtime,
    /// which wakes and starts them. Unlike Unity, which gives null, Get on scene content adds a
    /// blank renderer, collider, mesh filter, animation, emitter or audio source where none exists,
    /// unless that kind was destroyed there.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelf = true;
        internal string tagName = "Untagged";
        // Scene content (a loaded scene, a prefab): a missing child or engine part is made blank, but not a destroyed one.
        internal bool sceneContent;
        internal HashSet<string> goneChildren, goneKinds;
        internal bool prefab;   // a prefab's root: never live

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            if (inScene) Runtime.roots.Add(this);
        }

        // Live objects only; a path starts at a root.
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in Runtime.LiveObjects()) if (go.name == name) return go;
                return null;
            }
            string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (GameObject root in Runtime.roots.ToArray())
            {
                if (root.destroyed || root.name != parts[0]) continue;
                Transform t = rest.Length == 0 ? root.tr : root.tr.Find(rest);
                if ((object)t != null && Runtime.Live(t.go)) return t.go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Runtime.LiveObjects()) if (go.tagName == tag) found.Add(go);
            return found.ToArray();
        }

        // Unity 3: the object's own flag.
        public bool active
        {
            get { return activeSelf; }
            set
            {
                activeSelf = value;
                if (value) Runtime.WakeTree(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            SetFlag(tr, state);
            if (state) Runtime.WakeTree(this);
        }

        static void SetFlag(Transform t, bool state)
        {
            t.go.activeSelf = state;
            foreach (Transform c in t.children) SetFlag(c, state);
        }

        public Transform transform { get { return tr; } }
        public Renderer renderer { get { return (Renderer)Get(typeof(Renderer)); } }
        public Animation animation { get { return (Animation)Get(typeof(Animation)); } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return tagName; } set { tagName = value; } }

        public Component AddComponent(string className)
        {
            Type t = Runtime.FindType(className);
            if (t == null)
            {
                Debug.Log("Error: Can't add component because class '" + className + "' doesn't exist!");
                return null;
            }
            return AddComponent(t);
        }

        // Awake now if live; Start before the next Update.
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            goneKinds?.Remove(componentType.Name);
            if (c is MonoBehaviour b && !Runtime.building && Runtime.Live(this)) Runtime.Wake(b, Runtime.pendingStart);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            Type t = Runtime.FindType(type);
            return t == null ? null : Get(t);
        }

        public T GetComponent<T>() where T : Component { return (T)Get(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            Collect(tr, type, found);
            return found.ToArray();
        }

        static void Collect(Transform t, Type type, List<Component> found)
        {
            if (!t.go.activeSelf) return;
            foreach (Component c in t.go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in t.children) Collect(child, type, found);
        }

        public void SendMessage(string methodName) { Send(methodName, null, false); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

        // Every component's method of that name, public or private.
        void Send(string method, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = Runtime.FindMessage(c.GetType(), method, value, hasValue);
                if (m == null) continue;
                received = true;
                Runtime.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            // Logs through Debug.Log, while Unity reports a message with no receiver as an error.
            if (!received) Debug.Log("Error: SendMessage " + method + " has no receiver!");
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Runtime.behaviours.Add(b);
        }

        // On scene content a missing engine part is added blank.
        internal Component Get(Type t)
        {
            foreach (Component c in components) if (t.IsInstanceOfType(c)) return c;
            if (!sceneContent) return null;
            Type kind = t == typeof(Renderer) ? typeof(MeshRenderer) : t == typeof(Collider) ? typeof(BoxCollider) : t;
            bool blank = kind == typeof(MeshRenderer) || kind == typeof(BoxCollider) || kind == typeof(MeshFilter) || kind == typeof(Animation)
                || kind == typeof(SkinnedMeshRenderer) || kind == typeof(ParticleEmitter) || kind == typeof(AudioSource) || kind.Name == "SpriteTextMesh";
            if (!blank || (goneKinds != null && goneKinds.Contains(kind.Name))) return null;
            Component made = AddComponent(kind);
            made.MakeBlank();
            return made;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;   // not copied by Instantiate

        public Transform transform { get { return go.tr; } }
        public GameObject gameObject { get { return go; } }
        public Renderer renderer { get { return go.renderer; } }
        public ParticleEmitter particleEmitter { get { return (ParticleEmitter)go.Get(typeof(ParticleEmitter)); } }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

        internal virtual void MakeBlank() { }    // blank art
        internal virtual void AfterCopy() { }    // after Instantiate's field copy
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
        public bool useGUILayout { get; set; } = true;
    }

    public sealed class Coroutine
    {
        internal bool done;
        internal Coroutine() { }
    }
}
