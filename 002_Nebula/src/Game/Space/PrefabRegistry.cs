using System.Collections.Generic;
using Nebula.UI;
using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// Panels by kind: the prefab path of each kind, created under one parent and set up with the
    /// caller's data.
    /// </summary>
    public class PrefabRegistry<T>
    {
        private Transform mParent;
        private Dictionary<T, string> mPaths = new Dictionary<T, string>();

        public void Initialize(Transform parent, Dictionary<T, string> paths)
        {
            mParent = parent;
            mPaths = paths;
        }

        /// <summary>A new panel of the kind under the parent, set up with arg; null for an unknown kind or prefab.</summary>
        public GameObject Create(T kind, object arg = null)
        {
            string path;
            if (!mPaths.TryGetValue(kind, out path))
            {
                return null;
            }
            var prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                return null;
            }
            var panel = (GameObject)Object.Instantiate(prefab);
            panel.transform.SetParent(mParent, false);
            var view = panel.GetComponentInChildren<BaseView>();
            if (view)
            {
                view.Setup(arg);
            }
            return panel;
        }
    }
}
