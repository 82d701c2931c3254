/*
 * Keeps the ship's speed from the server. MyItem reads it and treats a speed above zero as moving,
 * and zero or below as stopped.
 */
using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// Ship movement: "speed".
    /// </summary>
    public class MmoMovableComponent : MmoBaseComponent
    {
        public float speed { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.ship_movable; }
        }

        public override void ParseInfo(Hashtable info)
        {
            speed = info.GetValue<float>("speed", speed);
        }
    }
}
