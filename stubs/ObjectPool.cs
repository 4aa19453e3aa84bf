// ObjectPool asset: Spawn reuses recycled clones of a prefab, Recycle deactivates and keeps them.
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    static ObjectPool()
    {
        Engine.OnReset += () => { recycled.Clear(); prefabOf.Clear(); };
    }

    public static GameObject Spawn(GameObject prefab)
    {
        return Spawn(prefab, null, Vector3.zero);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        return Spawn(prefab, null, position);
    }

    public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
    {
        List<GameObject> list;
        GameObject obj = null;
        if (recycled.TryGetValue(prefab, out list))
        {
            list.RemoveAll(o => !o);
            if (list.Count > 0)
            {
                obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (obj == null)
        {
            obj = (GameObject)Object.Instantiate(prefab);
            prefabOf[obj] = prefab;
        }
        // Unlike Unity, whose StateMachineBehaviour.OnStateEnter reports the animator layer that
        // entered the state, this stub always passes layer 0.
        obj.transform.SetParent(parent);
        if (parent != null)
            obj.transform.localPosition = position;
        else
            obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    internal static void Recycle(GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        List<GameObject> list;
        if (!recycled.TryGetValue(prefab, out list))
            recycled[prefab] = list = new List<GameObject>();
        if (!list.Contains(obj))
            list.Add(obj);
    }
}

public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return ObjectPool.Spawn(prefab, position);
    }

    public static void Recycle(this GameObject obj)
    {
        ObjectPool.Recycle(obj);
    }
}
