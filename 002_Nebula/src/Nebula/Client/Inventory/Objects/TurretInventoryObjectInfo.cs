using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A turret kit: built in space as a turret of its race.
    /// </summary>
    public class TurretInventoryObjectInfo : RaceableInventoryObjectInfo
    {
        public TurretInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
