using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A fortification kit: built in space beside an outpost of its race.
    /// </summary>
    public class FortificationInventoryObjectInfo : RaceableInventoryObjectInfo
    {
        public FortificationInventoryObjectInfo(Hashtable info) : base(info)
        {
        }
    }
}
