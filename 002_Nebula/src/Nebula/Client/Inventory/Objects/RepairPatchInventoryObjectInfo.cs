using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A repair patch: used on the ship.
    /// </summary>
    public class RepairPatchInventoryObjectInfo : InventoryObjectInfo
    {
        public RepairPatchInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
