using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// A MonoBehaviour of which the game keeps one live instance. Get returns it, found in the scene
    /// the first time it is asked for, or null while there is none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Get
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
