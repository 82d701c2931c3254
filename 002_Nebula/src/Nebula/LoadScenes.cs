using Nebula.UI;
using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// The loading screen shown over the canvas while scenes load.
    /// </summary>
    public static class LoadScenes
    {
        /// <summary>Shows the loading screen ("LoadingScene" misc prefab) unless it is up already.</summary>
        public static void CreateLoadingScreen()
        {
            var canvas = MainCanvas.Get;
            if (!canvas || canvas.mLoadingScene)
            {
                return;
            }
            GameObject prefab = canvas.GetMiscPrefab("LoadingScene");
            if (prefab == null)
            {
                return;
            }
            canvas.mLoadingScene = Object.Instantiate(prefab);
            canvas.mLoadingScene.transform.SetParent(canvas.transform, false);
            canvas.mLoadingScene.transform.SetAsLastSibling();
        }
    }
}
