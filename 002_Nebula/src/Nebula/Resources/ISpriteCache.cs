using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// Sprites cached by a key of the cache's own kind.
    /// </summary>
    public interface ISpriteCache
    {
        Sprite SpriteObject(object key);
        void Clear();
    }
}
