/*
 * Character portraits are fetched by integer index through a sub-cache over a shared sprite cache.
 * GetObject gets the index and the name "Races/RaceIcon" plus the index, so 3 gives
 * Races/RaceIcon3.
 */
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// 人物头像
    /// </summary>
	public class CharacterIconsObject : ISpriteCache
	{
		private readonly SpriteSubCache<int> m_CharacterIconSprites;

		public CharacterIconsObject (ObjectCache<Sprite> cache)
		{
			m_CharacterIconSprites = new SpriteSubCache<int> (cache);
		}

		public void Clear ()
		{
			m_CharacterIconSprites.Clear ();
		}

		public Sprite SpriteObject (int index)
		{
			return m_CharacterIconSprites.GetObject (index, "Races/RaceIcon" + index);
		}

        /// <summary>
        /// A key that is not a boxed int throws InvalidCastException here.
        /// </summary>
        public Sprite SpriteObject(object key)
        {
            return this.SpriteObject((int)key);
        }
	}
}
