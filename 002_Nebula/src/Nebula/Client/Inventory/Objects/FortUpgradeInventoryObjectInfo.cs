using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A fortification upgrade: applied to the targeted fortification.
    /// </summary>
    public class FortUpgradeInventoryObjectInfo : InventoryObjectInfo
    {
        public FortUpgradeInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
