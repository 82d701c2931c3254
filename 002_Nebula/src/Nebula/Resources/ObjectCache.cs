/*
 * Caches Unity resources of type T by their Resources path, loading each path on its first request
 * and returning the stored object after that.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Nebula.Resources
{
    public class ObjectCache<T> where T : Object
    {
        private readonly Dictionary<string, T> objectCache = new Dictionary<string, T>();

        public T GetObject(string path)
        {
	        if (objectCache.ContainsKey(path))
            {
		        return objectCache[path];
	        }

	        try
            {
	            T t = UnityEngine.Resources.Load<T>(path);
	            // Null results are not stored, so a missing asset is looked up again on every
	            // call.
	            if (t != null)
                {
		            objectCache.Add(path, t);
	            }

	            return t;
	        }
	        catch (System.Exception exception)
            {
                // On a load failure the asset is reloaded untyped only to log its actual type, and
                // null is returned without being cached.
                Debug.Log("Cast at path: " + path);
                object obj = UnityEngine.Resources.Load(path);
				if(obj != null)
                    Debug.Log("source object type is: " + obj.GetType().FullName);

                Debug.LogError(exception.Message);

		        return null;
	        }
        }

        public void Clear()
        {
            objectCache.Clear();
        }
    }
}
