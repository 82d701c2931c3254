using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A nebula element. Keys: those of InventoryObjectInfo; its id is the element's data id
    /// (the element tables and the passive bonuses name elements by it).
    /// </summary>
    public class NebulaElementObjectInfo : InventoryObjectInfo
    {
        public NebulaElementObjectInfo(Hashtable info) : base(info)
        {
        }

        public string templateId
        {
            get { return Id; }
        }
    }
}
