using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// An outpost kit: built in space as an outpost of its race.
    /// </summary>
    public class OutpostInventoryObjectInfo : RaceableInventoryObjectInfo
    {
        public OutpostInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
