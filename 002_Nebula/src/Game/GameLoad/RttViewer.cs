using UnityEngine;

namespace Game.GameLoad
{
    /// <summary>
    /// The render-to-texture view of the player's ship in the HUD; it runs between Begin and End.
    /// </summary>
    public class RttViewer : MonoBehaviour
    {
        public bool isRunning { get; private set; }

        public void Begin()
        {
            isRunning = true;
        }

        public void End()
        {
            isRunning = false;
        }
    }
}
