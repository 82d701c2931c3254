using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A nebula element. Keys: those of InventoryObjectInfo and "template" (element data id).
    /// </summary>
    public class NebulaElementObjectInfo : InventoryObjectInfo
    {
        public NebulaElementObjectInfo(Hashtable info) : base(info)
        {
            templateId = info.GetValue<string>("template", string.Empty);
        }

        public string templateId { get; private set; }
    }
}
