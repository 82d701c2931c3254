/*
 * Sprites are fetched through a string-keyed sub-cache over a shared sprite cache. The same string
 * is passed as both key and name, so "abc" is requested as "abc".
 */
using UnityEngine;

namespace Nebula.Resources
{
    public class InapIconsObject : ISpriteCache
	{
        private readonly SpriteSubCache<string> m_Sprites;

        public InapIconsObject(ObjectCache<Sprite> cache)
		{
            m_Sprites = new SpriteSubCache<string> (cache);
        }

        public void Clear()
		{
            m_Sprites.Clear ();
        }

        /// <summary>
        /// A null key casts to a null string; any non-string key throws InvalidCastException.
        /// </summary>
        public Sprite SpriteObject(object key)
        {
            return this.SpriteObject((string)key);
        }

        public Sprite SpriteObject(string key)
        {
            return m_Sprites.GetObject(key, key);
        }
    }
}
