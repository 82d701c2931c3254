/*
 * Caches strings from an IStringCache under caller-chosen keys of type T and fetches them by a
 * global key on a miss.
 */
using System.Collections.Generic;

namespace Nebula.Resources
{
    public class StringSubCache<T>
    {
        readonly Dictionary<T, string> cachedStrings = new Dictionary<T, string>();
        private IStringCache m_GlobalCache;

        public StringSubCache(IStringCache globalCache)
        {
            m_GlobalCache = globalCache;
        }

        public string String(T key, string globalKey)
        {
            if (cachedStrings.ContainsKey(key))
            {
                return cachedStrings[key];
            }

            string globalString = m_GlobalCache.Get(globalKey);

            // A null result is not cached, and the global key itself is returned, so the next call
            // asks the global cache again.
            if (globalString != null)
            {
                cachedStrings.Add(key, globalString);
                return globalString;
            }

            return globalKey;
        }

        public void Clear()
        {
            cachedStrings.Clear();
        }
    }
}
