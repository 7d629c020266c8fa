using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of reusable objects by key. The pools are static and outlive a scene, so an object in
/// them may have been destroyed since: Get skips such objects and GC drops them.
/// </summary>
public static class SafeObjPool<T> where T : Object
{
    private class Pool
    {
        public int size;
        /// <summary>
        /// Without grow, the pool keeps at most size objects and Add drops the rest.
        /// </summary>
        public bool grow = true;
        public List<T> objs = new List<T>();
    }

    private static readonly Dictionary<int, Pool> pools = new Dictionary<int, Pool>();

    public static void Init(int key, int size, bool grow)
    {
        Pool pool = new Pool();
        pool.size = size;
        pool.grow = grow;
        pools[key] = pool;
    }

    public static void Add(int key, T obj)
    {
        Pool pool;
        if (!pools.TryGetValue(key, out pool))
        {
            pool = new Pool();
            pools.Add(key, pool);
        }

        if (pool.objs.Contains(obj) || (!pool.grow && pool.objs.Count >= pool.size))
        {
            return;
        }
        pool.objs.Add(obj);
    }

    public static T Get(int key)
    {
        Pool pool;
        if (!pools.TryGetValue(key, out pool))
        {
            return null;
        }

        while (pool.objs.Count > 0)
        {
            T obj = pool.objs[0];
            pool.objs.RemoveAt(0);
            if (obj != null)
            {
                return obj;
            }
        }
        return null;
    }

    public static void GC()
    {
        foreach (Pool pool in pools.Values)
        {
            pool.objs.RemoveAll(obj => obj == null);
        }
    }
}
