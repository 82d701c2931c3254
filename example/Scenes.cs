using UnityEngine;

namespace Nebula.Example
{
    /// <summary>
    /// The host's part of the scenes: each builder creates a scene's root objects as the scene file holds them.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The launcher is the first scene; its name is the host's, the code never loads it by name.</summary>
        public const string Launcher = "Launcher";
        public const string Map = "MAP";

        public static void Register()
        {
            Host.RegisterScene(Launcher, BuildLauncher);
            Host.RegisterScene(Map, BuildMap);
        }

        /// <summary>The launcher scene holds the resource hub and the launcher with its loading circle and layout selector.</summary>
        private static void BuildLauncher()
        {
            new GameObject("NRes").AddComponent<NRes>();
            var launcher = new GameObject("Launcher").AddComponent<Launcher>();
            launcher.loadingCircle = new GameObject("LoadingCircle");
            launcher.loadingCircle.transform.SetParent(launcher.transform, false);
            launcher.loadingCircle.SetActive(false);
            launcher.selectUIModePrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/SelectUIMode");
        }

        /// <summary>The MAP scene holds the engine, pointed at the master server stand-in.</summary>
        private static void BuildMap()
        {
            var engine = new GameObject("MmoEngine").AddComponent<MmoEngine>();
            engine.masterServerAddress = Servers.MasterAddress;
        }
    }
}
