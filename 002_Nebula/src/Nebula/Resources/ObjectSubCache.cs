/*
 * Adds a layer keyed by a caller-chosen U in front of a shared ObjectCache. On a miss it asks the
 * shared cache by path and remembers non-null results under the key. Clear empties only this
 * layer, not the shared cache.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.Resources
{
    public class ObjectSubCache<T,U> where T:Object
    {
        readonly Dictionary<U, T> cachedObjects = new Dictionary<U, T>();
        private ObjectCache<T> mCache;

        public ObjectSubCache(ObjectCache<T> incache)
        {
            mCache = incache;
        }

        
        public T GetObject(U key, string globalCacheObjectPath)
        {
	        // Once a key is cached the path argument is ignored, so a later call with a different
	        // path still returns the first object.
	        if (cachedObjects.ContainsKey(key))
            {
		        return cachedObjects[key]; 	
	        }
            T loadedObject = mCache.GetObject(globalCacheObjectPath);
	        if (loadedObject != null)
            {
		        cachedObjects.Add(key, loadedObject);
	        }
	        return loadedObject;
        }

        public T GetObject(U key)
        {
	        if (cachedObjects.ContainsKey(key))
            {
		        return cachedObjects[key]; 	
	        }
	        return null;
        }

        public void Preload(U key, string globalCacheObjectPath) 
        {
	        Object anObject = GetObject(key, globalCacheObjectPath);
	        if (anObject != null)
            {
	        }
        }

        public void Clear()
        {
            cachedObjects.Clear();
        }
    }
}
