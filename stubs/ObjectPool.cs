// Stand-in for the object-pool extension methods (not the original library): Spawn reuses an
// inactive copy of a prefab or instantiates one; Recycle puts a pooled copy away for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    static readonly HashSet<GameObject> spawned = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

    public static GameObject Spawn(this GameObject prefab) => Spawn(prefab, prefab.transform.position, prefab.transform.rotation);

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(g => !g);
        GameObject obj = pool.Find(g => !g.activeSelf);
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, position, rotation);
            pool.Add(obj);
            spawned.Add(obj);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>Deactivates a pooled copy; an object that was not spawned is destroyed.</summary>
    public static void Recycle(this GameObject obj)
    {
        spawned.RemoveWhere(g => !g);
        if (spawned.Contains(obj)) obj.SetActive(false);
        else Object.Destroy(obj);
    }
}
