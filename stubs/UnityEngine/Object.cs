// Stand-in for the Unity engine (headless): Object, Component, Behaviour, ScriptableObject and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() => id;

        public static implicit operator bool(Object exists) => exists != null;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// A destroyed object is not Equals to null here, because only references are compared. In
        /// Unity, Equals behaves like the == operator and treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        /// <summary>
        /// Only the name is returned. Unity's ToString also appends the type in parentheses, as in
        /// "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        internal Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, default);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null)
                return;
            while (go.transform.parent is not null)
                go = go.transform.parent.gameObject;
            go.keep = true;
        }

        public static T FindObjectOfType<T>()
        {
            foreach (var c in Engine.components)
                if (c is T t && !c.destroyed && c.go.activeInHierarchy)
                    return t;
            return default;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        // Engine bookkeeping of the messages sent so far.
        internal bool awoken, enabledSent, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(go, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> found)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (var c in g.components)
                if (c is T t)
                    found.Add(t);
            foreach (var child in g.transform.children)
                Collect(child.go, found);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.Refresh(this);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }
}
