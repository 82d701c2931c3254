using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A repair kit: used on the ship.
    /// </summary>
    public class RepairKitInventoryObjectInfo : InventoryObjectInfo
    {
        public RepairKitInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
