using Nebula;
using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// A star system on the galaxy map scene: it registers its system (world id, its place, the
    /// worlds one jump away) with the map, and remembers when it was tapped.
    /// </summary>
    public class StarSystemView : MonoBehaviour
    {
        public string world;
        public string[] nearby = new string[0];

        public bool tapped { get; private set; }

        void Awake()
        {
            if (!string.IsNullOrEmpty(world))
            {
                MapController.Register(new StarSystem(world, transform.position, nearby));
            }
        }

        public void TapOnMe()
        {
            tapped = true;
        }
    }
}
