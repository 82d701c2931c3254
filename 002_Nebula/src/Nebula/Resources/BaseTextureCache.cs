using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// The textures of the whole game, loaded once by resource path.
    /// </summary>
    public static class BaseTextureCache
    {
        private static readonly ObjectCache<Texture2D> cache = new ObjectCache<Texture2D>();

        public static Texture2D Get(string path)
        {
            return cache.GetObject(path);
        }
    }
}
