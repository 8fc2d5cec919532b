// Stand-in for Transform: the hierarchy, child paths, local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a local position, rotation and scale with a parent link and a child list, and derives
    /// world values by walking up the parents through TransformPoint and InverseTransformPoint.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Normalize(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.ToEuler(); } set { lr = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 position
        {
            get { return (object)p == null ? lp : p.TransformPoint(lp); }
            set { lp = (object)p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)p == null ? lr : Quaternion.Mul(p.rotation, lr); }
            set { lr = Quaternion.Normalize((object)p == null ? value : Quaternion.Mul(Quaternion.Inverse(p.rotation), value)); }
        }

        public Vector3 eulerAngles { get { return rotation.ToEuler(); } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        internal Vector3 lossyScale { get { return (object)p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

        internal Vector3 TransformPoint(Vector3 v)
        {
            Vector3 q = lp + Quaternion.Rotate(lr, Vector3.Scale(ls, v));
            return (object)p == null ? q : p.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 q = (object)p == null ? world : p.InverseTransformPoint(world);
            return Vector3.Divide(Quaternion.Rotate(Quaternion.Inverse(lr), Vector3.Sub(q, lp)), ls);
        }

        // The world placement stays.
        public Transform parent
        {
            get { return p; }
            set
            {
                if (ReferenceEquals(value, p)) return;
                for (Transform a = value; (object)a != null; a = a.p)
                    if (ReferenceEquals(a, this))
                    {
                        Debug.Log("Error: Cannot make " + go.name + " a child of its own descendant");
                        return;
                    }
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                if ((object)p != null) p.children.Remove(this);
                else Runtime.roots.Remove(go);
                p = value;
                if ((object)p != null) p.children.Add(this);
                else if (!go.destroyed) Runtime.roots.Add(go);
                position = wp;
                rotation = wr;
                ls = (object)p == null ? ws : Vector3.Divide(ws, p.lossyScale);
                Runtime.WakeTree(go);
            }
        }

        // Inactive children too; under scene content a missing child is made blank.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.children.Find(c => c.go.name == part);
                if ((object)next == null)
                {
                    // Unity's Find gives null for any missing child. This stub gives null only
                    // when the parent is not scene content or a child of that name was destroyed
                    // under it; otherwise it creates the missing child.
                    if (!t.go.sceneContent || (t.go.goneChildren != null && t.go.goneChildren.Contains(part))) return null;
                    next = Runtime.MakeChild(t, part);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : Quaternion.Rotate(rotation, translation);
        }

        // Local axes (Space.Self).
        public void Rotate(float xAngle, float yAngle, float zAngle) { lr = Quaternion.Normalize(Quaternion.Mul(lr, Quaternion.Euler(xAngle, yAngle, zAngle))); }
        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        // Unity 4's obsolete one: a world axis, radians.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.Mul(Quaternion.AngleAxis(angle * 57.29578f, axis), rotation);
        }

        public void LookAt(Transform target)
        {
            Vector3 forward = Vector3.Sub(target.position, position);
            if (forward != Vector3.zero) rotation = Quaternion.LookRotation(forward, Vector3.up);
        }

        // A snapshot: the game destroys children in such loops.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
