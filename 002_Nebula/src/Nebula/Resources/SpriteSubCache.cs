/*
 * Specializes ObjectSubCache for sprites and passes the shared sprite cache to the base.
 */
using UnityEngine;
namespace Nebula.Resources
{
    public class SpriteSubCache<U> : ObjectSubCache<Sprite,U>
    {
        public SpriteSubCache(ObjectCache<Sprite> c):base(c)
        {

        }
    }
}
