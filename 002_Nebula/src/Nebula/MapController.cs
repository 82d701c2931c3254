using System.Collections.Generic;
using Nebula.UI;

namespace Nebula
{
    /// <summary>
    /// The galaxy map: the star systems its views registered, whether the map is open (its panel
    /// exists), whether it shows the whole galaxy (global) or one system, and the selected system.
    /// Opening and closing the map raises Events.MapToggled.
    /// </summary>
    public static class MapController
    {
        private static readonly Dictionary<string, StarSystem> sSystems = new Dictionary<string, StarSystem>();

        public static bool isGlobalMap { get; private set; }

        public static string selectedSystem { get; private set; }

        public static void Register(StarSystem system)
        {
            sSystems[system._id] = system;
        }

        /// <summary>The system of the world id, or null when the map does not know it.</summary>
        public static StarSystem GetStarSystem(string id)
        {
            StarSystem system;
            return id != null && sSystems.TryGetValue(id, out system) ? system : null;
        }

        public static bool MapExist()
        {
            return MainCanvas.Get && MainCanvas.Get.Exists(CanvasPanelType.MapView);
        }

        /// <summary>Opens the map on the system the player is in.</summary>
        public static void Show()
        {
            if (!MainCanvas.Get || MapExist())
            {
                return;
            }
            isGlobalMap = false;
            MainCanvas.Get.Show(CanvasPanelType.MapView);
            Events.EvtMapToggled(true);
            SelectSystem(GameData.instance.World.Name);
        }

        public static void Hide()
        {
            if (!MapExist())
            {
                return;
            }
            isGlobalMap = false;
            MainCanvas.Get.Destroy(CanvasPanelType.MapView);
            Events.EvtMapToggled(false);
        }

        public static void ShowWorldMap()
        {
            isGlobalMap = true;
        }

        public static void ShowSystemMap()
        {
            isGlobalMap = false;
        }

        /// <summary>Selects the system and shows it in the map panel when that is open.</summary>
        public static void SelectSystem(string id)
        {
            selectedSystem = id;
            if (!string.IsNullOrEmpty(id) && MainCanvas.Get && MainCanvas.Get.Exists(CanvasPanelType.MapView))
            {
                var view = MainCanvas.Get.GetView(CanvasPanelType.MapView).GetComponentInChildren<MapView>();
                if (view)
                {
                    view.SetSystem(id);
                }
            }
        }
    }
}
