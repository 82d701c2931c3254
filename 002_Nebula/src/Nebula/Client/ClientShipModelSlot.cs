using Common;

namespace Nebula.Client
{
    /// <summary>
    /// One module slot of the player's ship and the module fitted in it, if any.
    /// </summary>
    public class ClientShipModelSlot
    {
        public ClientShipModelSlot(ShipModelSlotType type)
        {
            this.type = type;
        }

        public ShipModelSlotType type { get; private set; }

        public ClientShipModule Module { get; set; }

        public bool HasModule
        {
            get { return Module != null; }
        }
    }
}
