using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// An inventory object that only its race can build or use. Keys: those of
    /// InventoryObjectInfo and "race" (Common.Race number).
    /// </summary>
    public class RaceableInventoryObjectInfo : InventoryObjectInfo, IRaceableInventoryObject
    {
        public RaceableInventoryObjectInfo(Hashtable info) : base(info)
        {
            race = info.GetValue<int>("race", 0);
        }

        public int race { get; private set; }
    }
}
