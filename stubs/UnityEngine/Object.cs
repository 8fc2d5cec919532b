// Stand-in for UnityEngine.Object: names, null once destroyed, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Destruction here is a flag plus a removal that Runtime carries out from its queue.
    /// Instantiate rebuilds a hierarchy by creating fresh components and copying their fields by
    /// reflection.
    /// </summary>
    public class Object
    {
        string ownName = "";
        internal bool destroyed;

        // A component's name is its object's.
        public string name
        {
            get { return this is Component c && !destroyed && (object)c.go != null ? c.go.name : ownName; }
            set
            {
                if (this is Component c && !destroyed && (object)c.go != null) c.go.name = value;
                else ownName = value;
            }
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        // At the end of the frame in which t seconds have passed.
        public static void Destroy(Object obj, float t)
        {
            if (obj) Runtime.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Runtime.time + t));
        }

        public static void DestroyImmediate(Object obj) { if (obj) Runtime.DestroyNow(obj); }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject ?? (original as Component)?.go;
            return (object)go == null ? Instantiate(original, default, default) : Instantiate(original, go.tr.position, go.tr.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.go;
            if ((object)go == null) return original.CopyAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(go, map, position, rotation);
            return original is Component ? map[original] : copy;
        }

        public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }

        // A destroyed object equals null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null, yNull = (object)y == null;
            if (xNull && yNull) return true;
            if (xNull) return y.destroyed;
            if (yNull) return x.destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // An asset's copy: shallow, named "X(Clone)".
        internal virtual Object CopyAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.ownName = ownName + "(Clone)";
            return copy;
        }

        // A hierarchy's copy, its references inside it pointed at the copies: a scene root named "X(Clone)".
        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, Vector3 position, Quaternion rotation)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObject(original, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                // Every instance field down to Component is copied, including private and
                // non-serialized ones, and reference fields other than engine objects, arrays and
                // lists, such as dictionaries, stay shared with the original. Unity's Instantiate
                // copies only serialized fields and leaves the rest as a new instance has them.
                for (Type t = p.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
                p.Value.AfterCopy();
            }
            copy.name = original.name + "(Clone)";
            copy.tr.lp = position;
            copy.tr.lr = rotation;
            Runtime.roots.Add(copy);
            Runtime.WakeTree(copy);
            return copy;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false)
            {
                activeSelf = src.activeSelf, tagName = src.tagName, sceneContent = src.sceneContent,
                goneChildren = src.goneChildren == null ? null : new HashSet<string>(src.goneChildren),
                goneKinds = src.goneKinds == null ? null : new HashSet<string>(src.goneKinds),
            };
            Transform t = go.tr, s = src.tr;
            t.lp = s.lp;
            t.lr = s.lr;
            t.ls = s.ls;
            if ((object)parent != null)
            {
                t.p = parent;
                parent.children.Add(t);
            }
            map[src] = go;
            map[s] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(k);
                map[c] = k;
                pairs.Add(new KeyValuePair<Component, Component>(c, k));
            }
            foreach (Transform child in s.children) CopyObject(child.go, t, map, pairs);
            return go;
        }

        // Arrays and lists are copied too, as Unity's serializer does.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                if (a.GetType().GetElementType().IsValueType || b.Length == 0) return b;
                var idx = new int[b.Rank];
                for (int n = 0; n < b.Length; n++)
                {
                    for (int d = b.Rank - 1, rest = n; d >= 0; d--)
                    {
                        idx[d] = b.GetLowerBound(d) + rest % b.GetLength(d);
                        rest /= b.GetLength(d);
                    }
                    b.SetValue(Remap(b.GetValue(idx), map), idx);
                }
                return b;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
