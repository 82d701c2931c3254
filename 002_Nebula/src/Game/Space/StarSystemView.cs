using Nebula;
using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// A star system on the galaxy map scene: it registers its system (world id, its place, the
    /// worlds one jump away) with the map, and a tap on it shows the system's description panel
    /// (one at a time, closed with the galaxy map).
    /// </summary>
    public class StarSystemView : MonoBehaviour
    {
        public string world;
        public string[] nearby = new string[0];

        static SystemDescPanel sDescPanel;

        void Awake()
        {
            if (!string.IsNullOrEmpty(world))
            {
                MapController.Register(new StarSystem(world, transform.position, nearby));
            }
        }

        void OnDisable()
        {
            CloseDescPanel();
        }

        public void TapOnMe()
        {
            CloseDescPanel();
            sDescPanel = SystemDescPanel.Setup(world);
        }

        static void CloseDescPanel()
        {
            if (sDescPanel)
            {
                sDescPanel.Close();
            }
        }
    }
}
