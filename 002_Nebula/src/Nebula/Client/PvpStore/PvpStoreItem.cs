using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.PvpStore
{
    /// <summary>
    /// One offer of the PvP store, paid with PvP points: a module for a slot of the player's ship
    /// or a weapon. Keys: "type" (offer id sent back to buy it), "object_type"
    /// (InventoryObjectType), "slot_type" (ShipModelSlotType, for modules), "price" (int).
    /// </summary>
    public class PvpStoreItem
    {
        public PvpStoreItem(Hashtable info)
        {
            type = info.GetValue<string>("type", string.Empty);
            objectType = (InventoryObjectType)info.GetValue<byte>("object_type", 0);
            slotType = (ShipModelSlotType)info.GetValue<byte>("slot_type", 0);
            price = info.GetValue<int>("price", 0);
        }

        public string type { get; private set; }
        public InventoryObjectType objectType { get; private set; }
        public ShipModelSlotType slotType { get; private set; }
        public int price { get; private set; }

        public bool isModule
        {
            get { return objectType == InventoryObjectType.Module; }
        }

        public bool isWeapon
        {
            get { return objectType == InventoryObjectType.Weapon; }
        }
    }
}
