using UnityEngine;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// A world object the game server told the client about; View is the GameObject that shows it.
    /// </summary>
    public class Item
    {
        public GameObject View { get; protected set; }

        /// <summary>The component of the view, or null while there is no view.</summary>
        public T GetViewComponent<T>() where T : Component
        {
            return View ? View.GetComponent<T>() : null;
        }
    }
}
