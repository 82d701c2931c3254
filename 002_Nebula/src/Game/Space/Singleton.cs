using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// A MonoBehaviour of which the game keeps one live instance. Get returns it: the one that woke
    /// first, else the one in the scene, else a new one on its own GameObject.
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
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the given component the live instance unless another live one is there; returns
        /// whether it became the instance.
        /// </summary>
        internal static bool Claim(T candidate)
        {
            if (instance != null && instance != candidate)
            {
                return false;
            }
            instance = candidate;
            return true;
        }
    }
}
