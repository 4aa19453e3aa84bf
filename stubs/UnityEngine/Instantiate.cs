// Stand-in for the Unity engine (headless): Object.Instantiate, a deep clone of a hierarchy as the engine's serializer makes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Follows Object.Instantiate: it creates every clone first, then copies fields through a map
    /// so that references inside the hierarchy point at the clones. Only after that does it
    /// register the copies and send Awake and OnEnable.
    /// </summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Stubs = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            if (original is null || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var root = original as GameObject ?? (original as Component)?.gameObject;
            if (root is null)
            {
                var copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var clone = CloneTree(root, map, pairs);
            foreach (var (from, to) in pairs)
                CopyFields(from, to, map);
            clone.name = root.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.lp = position.Value;
                clone.transform.localRotation = rotation;
            }
            Register(clone);
            Engine.RefreshTree(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject from, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(from.name, false) { tag = from.tag, layer = from.layer, active = from.active };
            if (from.transform is RectTransform)
                g.transform.ReplaceWith(new RectTransform());
            g.transform.CopyLocal(from.transform);
            map[from] = g;
            map[from.transform] = g.transform;
            foreach (var c in from.components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in from.transform.children)
            {
                var t = CloneTree(child.go, map, pairs).transform;
                t.parentT = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        static void Register(GameObject g)
        {
            Engine.objects.Add(g);
            foreach (var c in g.components)
                if (!(c is Transform))
                    Engine.components.Add(c);
            foreach (var t in g.transform.children)
                Register(t.go);
        }

        // Engine components copy all their state; the game's scripts copy what the engine serializes
        // (public or [SerializeField] fields of serializable types); the rest is left to initialisers.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).on = b.on;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == Stubs;
                foreach (var f in t.GetFields(Fields))
                    if (engine || IsSerialized(f))
                        f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || Attribute.IsDefined(f, typeof(NonSerializedAttribute)))
                return false;
            if (!f.IsPublic && !Attribute.IsDefined(f, typeof(SerializeField)))
                return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            // Nested arrays and lists pass this check, so a field such as List<int[]> is copied
            // here. Unity's serializer skips fields that hold a collection of collections.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == Stubs && (t.Namespace ?? "").StartsWith("UnityEngine") && !typeof(Delegate).IsAssignableFrom(t)
                || IsUserSerializable(t);
        }

        static bool IsUserSerializable(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
            && !(t.Namespace ?? "").StartsWith("System");

        static object Copy(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the clone. Unity's serializer fills a null field of a
            // [Serializable] class type with a new instance.
            if (value is null || value is string || value is Delegate)
                return value;
            // The map keeps shared and cyclic references to plain objects shared in the clone.
            // Unity serializes a [Serializable] class by value, so two fields holding one such
            // object get two separate copies.
            if (map.TryGetValue(value, out var mapped))
                return mapped;
            var type = value.GetType();
            if (value is Material m)
                return map[value] = Instantiate(m, null, default);
            if (value is Object || type.IsValueType)
                return value;
            if (value is Array array && array.Rank == 1)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (var item in (IList)value)
                    list.Add(Copy(item, map));
                return list;
            }
            if (type.Assembly == Stubs || IsUserSerializable(type))
            {
                bool own = type.Assembly == Stubs;
                var copy = own || type.GetConstructor(Type.EmptyTypes) is null ? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type);
                map[value] = copy;
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (own || IsSerialized(f))
                            f.SetValue(copy, Copy(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
