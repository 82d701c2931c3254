using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// An outpost upgrade: applied to the targeted main outpost.
    /// </summary>
    public class OutpostUpgradeInventoryObjectInfo : InventoryObjectInfo
    {
        public OutpostUpgradeInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
