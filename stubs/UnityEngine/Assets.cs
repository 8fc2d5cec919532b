// Stand-in for Unity's rendering, sound, animation and asset classes, Resources and WWW: blank assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, these types hold no pixels, sound or mesh shading, and most calls that would
    /// render, play, download or compute do nothing. Apart from names, sizes, copies and per-path
    /// caching, little is kept beyond animation clip lengths.
    /// </summary>
    public class Renderer : Component
    {
        internal Material shared;
        public Material sharedMaterial { get { return shared; } set { shared = value; } }
        // Its own copy, made on first use.
        public Material material
        {
            get
            {
                if ((object)shared != null && !ReferenceEquals(shared.owner, this))
                {
                    shared = shared.Copy(" (Instance)");
                    shared.owner = this;
                }
                return shared;
            }
            set { shared = value; }
        }
        public bool enabled { get; set; } = true;
        internal override void MakeBlank() { shared = Material.Blank(name); }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        internal override void MakeBlank()
        {
            base.MakeBlank();
            sharedMesh = Mesh.Blank(name);
        }
    }

    public sealed class MeshFilter : Component
    {
        internal Mesh shared;
        public Mesh sharedMesh { get { return shared; } set { shared = value; } }
        // Its own copy (an empty mesh if none).
        public Mesh mesh
        {
            get
            {
                if ((object)shared == null) shared = new Mesh { owner = this };
                else if (!ReferenceEquals(shared.owner, this))
                {
                    var own = (Mesh)shared.CopyAsset();
                    own.name = shared.name + " Instance";
                    own.owner = this;
                    shared = own;
                }
                return shared;
            }
            set { shared = value; }
        }
        internal override void MakeBlank() { shared = Mesh.Blank(name); }
    }

    // The arrays are copied in and out.
    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] tris = new int[0];
        Color[] cols = new Color[0];
        internal Component owner;

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = Copy(value); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = Copy(value); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = Copy(value); } }
        public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = Copy(value); } }
        /// <summary>
        /// Both do nothing here, while Unity computes normals and bounds from the vertices and
        /// triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        // An 11x11 grid, 121 vertices: the page turn (Create.ScreenChange) writes 121 uvs.
        internal static Mesh Blank(string name)
        {
            var m = new Mesh { name = name, verts = new Vector3[121], uvs = new Vector2[121], tris = new int[600] };
            for (int row = 0, i = 0; row < 11; row++)
                for (int col = 0; col < 11; col++, i++)
                {
                    m.verts[i] = new Vector3(col / 10f - 0.5f, row / 10f - 0.5f, 0);
                    m.uvs[i] = new Vector2(col / 10f, row / 10f);
                }
            for (int row = 0, k = 0; row < 10; row++)
                for (int col = 0; col < 10; col++)
                {
                    int a = row * 11 + col;
                    foreach (int v in new[] { a, a + 11, a + 1, a + 1, a + 11, a + 12 }) m.tris[k++] = v;
                }
            return m;
        }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colorOf = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsetOf = new Dictionary<string, Vector2>(), scaleOf = new Dictionary<string, Vector2>();
        internal Shader shader;
        internal Renderer owner;

        public Material(Shader shader) { this.shader = shader; }

        public Color color { get { return colorOf.TryGetValue("_Color", out Color c) ? c : new Color(1, 1, 1, 1); } set { colorOf["_Color"] = value; } }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get { return scaleOf.TryGetValue("_MainTex", out Vector2 s) ? s : new Vector2(1, 1); } set { scaleOf["_MainTex"] = value; } }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsetOf[propertyName] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scaleOf[propertyName] = scale; }
        public void SetColor(string propertyName, Color color) { colorOf[propertyName] = color; }

        // A blank 256x256 texture (Utilites.SetTextureCadr* read its size).
        internal static Material Blank(string name) { return new Material(Shader.Find("Diffuse")) { name = name, mainTexture = new Texture2D(256, 256) { name = name } }; }

        internal Material Copy(string suffix)
        {
            var m = new Material(shader) { name = name + suffix, mainTexture = mainTexture };
            foreach (var kv in colorOf) m.colorOf[kv.Key] = kv.Value;
            foreach (var kv in offsetOf) m.offsetOf[kv.Key] = kv.Value;
            foreach (var kv in scaleOf) m.scaleOf[kv.Key] = kv.Value;
            return m;
        }

        internal override Object CopyAsset() { return Copy("(Clone)"); }
    }

    public sealed class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        Shader() { }
        public static Shader Find(string name)
        {
            // Any name gives a shader, made once and then reused, while Unity's Shader.Find gives
            // null for a shader it does not have.
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// The format and mipmap arguments are ignored, and only the size is kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        internal Texture2D(int width, int height) { (this.width, this.height) = (width, height); }
        /// <summary>
        /// ReadPixels and Apply do nothing here, so the texture takes in no screen pixels, unlike
        /// Unity.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
    }

    public enum TextureFormat { ARGB4444 = 2, RGB24 = 3, ARGB32 = 5 }

    // Done at once, nothing read: its texture is blank, 256x256 (Utilites.SetTextureCadr* read the size).
    public sealed class WWW
    {
        Texture2D tex;
        public WWW(string url) { }
        public Texture2D texture { get { return tex ??= new Texture2D(256, 256); } }
        public void LoadImageIntoTexture(Texture2D tex) { }
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// None of these calls plays a sound, unlike Unity's AudioSource.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public void Play() { }
    }

    public sealed class AudioClip : Object { internal AudioClip() { } }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    // A clip plays for its length divided by its speed.
    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) { this[newName].length = (object)clip == null ? 1 : clip.length; }

        // Blank art has any clip the game names.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return Play(states.Keys.FirstOrDefault() ?? "default"); }

        /// <summary>
        /// Any name plays, with its state made blank if it is new, and the call always returns
        /// true; Unity's Play returns false when it has no such clip.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState s in states.Values) s.playing = false;
            AnimationState state = this[animation];
            state.playing = true;
            state.start = Runtime.time;
            return true;
        }

        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }

        public bool isPlaying { get { return states.Values.Any(s => s.IsPlaying); } }

        internal override void AfterCopy()
        {
            var copies = new Dictionary<string, AnimationState>();
            foreach (var kv in states) copies[kv.Key] = kv.Value.Copy();
            states = copies;
        }
    }

    public sealed class AnimationState
    {
        // Blank clips last 1 second.
        internal float length = 1;
        internal bool playing;
        internal double start;
        internal AnimationState() { }
        public float speed { get; set; } = 1;
        internal bool IsPlaying { get { return playing && (speed == 0 || Runtime.time - start < length / Math.Abs(speed)); } }
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public sealed class AnimationClip : Object
    {
        internal float length = 1;
        internal AnimationClip() { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }

    // Blank assets, one a path.
    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, KindOf(path)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance == null || systemTypeInstance == typeof(Object) ? KindOf(path) : systemTypeInstance;
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object asset) && asset) return asset;
            // For a kind that Make handles, a path with no asset still yields a blank one, while
            // Unity's Resources.Load gives null.
            asset = Make(path, type);
            if ((object)asset != null) cache[key] = asset;
            return asset;
        }

        // The kind an untyped load gets, by path.
        static Type KindOf(string path)
        {
            if (path.StartsWith("Audio/")) return typeof(AudioClip);
            if (path.StartsWith("Animation/")) return typeof(AnimationClip);
            if (path.Contains("Cursor/")) return typeof(Texture2D);
            if (path.Contains("Texture/")) return typeof(Material);
            return typeof(GameObject);
        }

        static Object Make(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject)) return Prefab(path, name);
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).Get(type);
            if (type == typeof(Material)) return Material.Blank(name);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(256, 256) { name = name };   // blank textures are 256x256
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(AnimationClip)) return new AnimationClip { name = name };
            if (type == typeof(Mesh)) return Mesh.Blank(name);
            return null;
        }

        // Blank scene content outside the scene, with its scripts (no Awake).
        static GameObject Prefab(string path, string name)
        {
            var root = new GameObject(name, false) { sceneContent = true, prefab = true };
            if (EngineHost.PrefabScripts.TryGetValue(path, out string[] scripts))
                foreach (string entry in scripts)
                {
                    int colon = entry.LastIndexOf(':');
                    Transform t = colon < 0 ? root.tr : root.tr.Find(entry.Substring(0, colon));
                    Component c = t.go.AddComponent(entry.Substring(colon + 1).Trim());
                    if ((object)c != null) Runtime.SerializedDefaults(c);
                    else Runtime.Report(new TypeLoadException("Prefab '" + path + "': no component class '" + entry + "'"));
                }
            return root;
        }

        /// <summary>
        /// Frees nothing and is done at once, while Unity unloads assets that are no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }
}
