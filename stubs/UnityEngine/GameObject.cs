// Stand-in for the Unity engine (headless): GameObject (components, active state, tag/layer, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// GameObject.Find here matches only an exact name, so a path containing '/' never resolves.
    /// Tags are free strings, and FindGameObjectWithTag gives null for a tag never defined. Unity
    /// walks hierarchy paths and throws for undefined tags.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, held = Engine.loading;

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            Attach(new Transform());
            if (register)
                Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.go.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                if (!(transform is RectTransform) && componentType == typeof(RectTransform))
                    transform.ReplaceWith(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.RefreshTree(this);
        }

        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects)
                if (g.name == name && g.activeInHierarchy)
                    return g;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Engine.objects)
                if (g.tag == tag && g.activeInHierarchy)
                    return g;
            return null;
        }
    }
}
