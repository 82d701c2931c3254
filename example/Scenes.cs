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

        private static void BuildLauncher()
        {
            // The launcher's objects join when Launcher.cs builds.
        }

        /// <summary>The MAP scene holds the engine, pointed at the master server stand-in.</summary>
        private static void BuildMap()
        {
            var engine = new GameObject("MmoEngine").AddComponent<MmoEngine>();
            engine.masterServerAddress = Servers.MasterAddress;
        }
    }
}
