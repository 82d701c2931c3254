using System.Collections.Generic;
using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// Keeps the persistent singletons (main canvas, audio) one per name: the first that wakes stays,
    /// later copies are refused; ManagedDestroyAll removes them so the next scene creates them anew.
    /// </summary>
    public static class SingletonManager
    {
        private static readonly Dictionary<string, IManagedSingleton> sSingletons = new Dictionary<string, IManagedSingleton>();

        /// <summary>True when the object becomes the live singleton of its name.</summary>
        public static bool TryAwake<T>(T singleton) where T : MonoBehaviour, IManagedSingleton
        {
            IManagedSingleton live;
            if (sSingletons.TryGetValue(singleton.singletonName, out live) && (MonoBehaviour)live != null && live != (IManagedSingleton)singleton)
            {
                return false;
            }
            sSingletons[singleton.singletonName] = singleton;
            return true;
        }

        public static void ManagedDestroyAll()
        {
            foreach (var singleton in sSingletons.Values)
            {
                if ((MonoBehaviour)singleton != null)
                {
                    singleton.ManagedDestroy();
                }
            }
            sSingletons.Clear();
        }
    }
}
