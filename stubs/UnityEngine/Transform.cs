// Stand-in for the Unity engine (headless): Transform and RectTransform (hierarchy, 2D position/rotation/scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp, le, ls = V(1, 1, 1);

        internal static Vector3 V(float x, float y, float z)
        {
            Vector3 v = default;
            v.x = x;
            v.y = y;
            v.z = z;
            return v;
        }

        static Vector3 Rotate(Vector3 p, float degrees)
        {
            if (degrees == 0)
                return p;
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return V((float)(p.x * c - p.y * s), (float)(p.x * s + p.y * c), p.z);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        static float Wrap(float a) => (a % 360 + 360) % 360;

        /// <summary>
        /// Only the z angle turns points here. Rotations about x and y, which Unity applies in full
        /// 3D, are ignored, and worldEuler simply adds the parents' angles.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            var q = Rotate(V(p.x * ls.x, p.y * ls.y, p.z * ls.z), le.z);
            q = V(q.x + lp.x, q.y + lp.y, q.z + lp.z);
            return parentT is null ? q : parentT.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            var q = parentT is null ? w : parentT.InverseTransformPoint(w);
            q = Rotate(V(q.x - lp.x, q.y - lp.y, q.z - lp.z), -le.z);
            return V(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentT is null)
                    return ls;
                var p = parentT.lossyScale;
                return V(p.x * ls.x, p.y * ls.y, p.z * ls.z);
            }
        }

        internal Vector3 worldEuler
        {
            get
            {
                if (parentT is null)
                    return le;
                var p = parentT.worldEuler;
                return V(p.x + le.x, p.y + le.y, p.z + le.z);
            }
        }

        public Vector3 position
        {
            get => parentT is null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT is null ? value : parentT.InverseTransformPoint(value);
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 localEulerAngles
        {
            get => V(Wrap(le.x), Wrap(le.y), Wrap(le.z));
            set => le = value;
        }

        public Vector3 eulerAngles
        {
            get
            {
                var e = worldEuler;
                return V(Wrap(e.x), Wrap(e.y), Wrap(e.z));
            }
            set
            {
                var p = parentT is null ? default : parentT.worldEuler;
                le = V(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(le.x, le.y, le.z);
            set
            {
                double x = value.x, y = value.y, z = value.z, w = value.w, k = 180 / Math.PI;
                le = V((float)(Math.Atan2(2 * (w * x + y * z), 1 - 2 * (x * x + y * y)) * k),
                    (float)(Math.Asin(Math.Clamp(2 * (w * y - z * x), -1, 1)) * k),
                    (float)(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (y * y + z * z)) * k));
            }
        }

        public Transform parent { get => parentT; set => SetParent(value); }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only direct children with that exact name match. Unity's FindChild, like Find, also
        /// follows a slash-separated path such as "a/b".
        /// </summary>
        public Transform FindChild(string name) => children.Find(c => c.name == name);

        public void SetParent(Transform parent)
        {
            if (ReferenceEquals(parent, parentT))
                return;
            // The world position, rotation and scale stay as they were.
            var pos = position;
            var euler = worldEuler;
            var scale = lossyScale;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            position = pos;
            eulerAngles = euler;
            var ps = parent is null ? V(1, 1, 1) : parent.lossyScale;
            ls = V(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            Engine.RefreshTree(go);
        }

        /// <summary>
        /// The children are copied first, so reparenting inside a foreach does not change the loop.
        /// Unity's enumerator reads the children by index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal void CopyLocal(Transform from)
        {
            lp = from.lp;
            le = from.le;
            ls = from.ls;
            if (this is RectTransform r && from is RectTransform f)
            {
                r.pivot = f.pivot;
                r.sizeDelta = f.sizeDelta;
            }
        }

        internal void ReplaceWith(Transform t)
        {
            t.CopyLocal(this);
            t.go = go;
            t.parentT = parentT;
            if (parentT is not null)
                parentT.children[parentT.children.IndexOf(this)] = t;
            foreach (var child in children)
                child.parentT = t;
            t.children.AddRange(children);
            go.components[0] = t;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 pivotValue = Half();

        static Vector2 Half()
        {
            Vector2 v = default;
            v.x = 0.5f;
            v.y = 0.5f;
            return v;
        }

        public Vector2 pivot { get => pivotValue; set => pivotValue = value; }
        public Vector2 sizeDelta { get; set; }

        // Headless: there are no anchors, so the anchored position is the local x and y.
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 v = default;
                v.x = lp.x;
                v.y = lp.y;
                return v;
            }
            set => lp = V(value.x, value.y, lp.z);
        }
    }
}
