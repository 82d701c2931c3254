/*
 * Caches prefabs loaded from Resources by path and reloads entries whose cached object has been
 * destroyed.
 */
using Game.Space;

namespace Nebula.Resources {
    using System.Collections.Generic;
    using UnityEngine;

    public class PrefabCache {
        readonly Dictionary<string, GameObject> cache;

        public PrefabCache() {
            cache = new Dictionary<string, GameObject>();
        }

        public GameObject Get(string path) {
            if (cache.ContainsKey(path)) {
                GameObject go = cache[path];
                // Unity's overloaded null check is true for destroyed objects, so a stale entry is
                // removed and the path is loaded again in its place.
                if (go != null) {
                    return go;
                }
                cache.Remove(path);
                go = UnityEngine.Resources.Load<GameObject>(path);
                cache.Add(path, go);

                return go;
            }

            GameObject loadedPrefab = UnityEngine.Resources.Load<GameObject>(path);
            // A prefab missing on its first request is not cached, so the next call tries again.
            if (loadedPrefab) {
                cache.Add(path, loadedPrefab);
            }

            return loadedPrefab;
        }

        public void Clear() {
            cache.Clear();
        }
    }
}
