using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A personal beacon: set where the ship is.
    /// </summary>
    public class PersonalBeaconInventoryObjectInfo : InventoryObjectInfo
    {
        public PersonalBeaconInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
