using System.Collections.Generic;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// The panel prefabs by panel type and the other UI prefabs by key, each at the path the
    /// canvas manager of the chosen layout registers, and the views of the panel hubs.
    /// </summary>
    public class UIPrefabCache
    {
        private readonly Dictionary<CanvasPanelType, string> mPaths = new Dictionary<CanvasPanelType, string>();
        private readonly PrefabSubCache<CanvasPanelType> mPanels = new PrefabSubCache<CanvasPanelType>();
        private readonly Dictionary<string, GameObject> mMisc = new Dictionary<string, GameObject>();
        private readonly PrefabSubCache<PanelHubBase.ViewType> mHubViews = new PrefabSubCache<PanelHubBase.ViewType>();

        public void AddPath(CanvasPanelType type, string path)
        {
            mPaths[type] = path;
        }

        public bool HasPrefab(CanvasPanelType type)
        {
            return mPaths.ContainsKey(type);
        }

        public GameObject GetPrefab(CanvasPanelType type)
        {
            string path;
            return mPaths.TryGetValue(type, out path) ? mPanels.Prefab(type, path) : null;
        }

        /// <summary>The prefab of a panel hub view at the path the hub registers for it.</summary>
        public GameObject GetHubPrefab(PanelHubBase.ViewType viewType, string path)
        {
            return mHubViews.Prefab(viewType, path);
        }

        public void PreloadMisc(string key, string path)
        {
            mMisc[key] = NRes.Get.prefabs.Get(path);
        }

        public GameObject GetMiscPrefab(string key)
        {
            GameObject prefab;
            return mMisc.TryGetValue(key, out prefab) ? prefab : null;
        }

        /// <summary>Forgets the prefabs of the layout in use (a layout change): the next canvas manager registers its own.</summary>
        public void ClearMisc()
        {
            mMisc.Clear();
            mPanels.Clear();
            mHubViews.Clear();
        }
    }
}
