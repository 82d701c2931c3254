using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A mining station blueprint: set up on a planet slot by its race.
    /// </summary>
    public class MiningStationInventoryObjectInfo : RaceableInventoryObjectInfo
    {
        public MiningStationInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
