/*
 * Maps caller-chosen keys of type T to prefabs fetched by full path from the prefabs cache of the
 * NRes singleton, and remembers only prefabs that exist.
 */
using System.Collections.Generic;
using UnityEngine;

using Game.Space;

namespace Nebula.Resources {
    public class PrefabSubCache<T>
    {
        readonly Dictionary<T, GameObject> cache;
        public PrefabSubCache()
        {
            cache = new Dictionary<T, GameObject>();
        }

        public GameObject Prefab(T key,string fullPath)
        {
            // Only a key's first successful lookup uses the path; later calls return the stored
            // prefab whatever path is passed.
            if (!cache.ContainsKey(key))
            {
                GameObject go = Singleton<NRes>.Get.prefabs.Get(fullPath);
                if(go)
                    cache.Add(key, go);
            }
            if (cache.ContainsKey(key))
                return cache[key];
            return null;
        }

        public void Clear()
        {
            cache.Clear();
        }

        public int count
        {
            get
            {
                return cache.Count;
            }
        }

    }
}
