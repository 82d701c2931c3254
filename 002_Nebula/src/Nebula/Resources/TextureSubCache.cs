/*
 * Remembers textures returned by BaseTextureCache.Get under caller-chosen keys and skips null
 * results, so missing textures are requested again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.Resources
{
    public class TextureSubCache<T>
    {
        readonly Dictionary<T, UnityEngine.Texture2D> cachedTextures = new Dictionary<T, UnityEngine.Texture2D>();
        
        public Texture2D GetTexture(T key, string globalCacheTexturePath)
        {
	        // The path only matters for a key's first successful lookup.
	        if (cachedTextures.ContainsKey(key))
            {
		        return cachedTextures[key]; 	
	        }
	        Texture2D texture = BaseTextureCache.Get(globalCacheTexturePath);
	        if (texture != null)
            {
		        cachedTextures.Add(key, texture);
	        }
	        return texture;
        }

    }
}
