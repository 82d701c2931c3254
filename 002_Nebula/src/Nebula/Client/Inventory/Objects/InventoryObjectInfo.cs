using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// An inventory object as the server describes it, for kinds with no fields of their own
    /// (materials, equipment, fuel, consumables, ...) and as the base of the other kinds.
    /// Keys: "id" (string), "type" (InventoryObjectType), "color" (ObjectColor), "binded" (bool).
    /// </summary>
    public class InventoryObjectInfo : IInventoryObjectInfo
    {
        public InventoryObjectInfo(Hashtable info)
        {
            Id = info.GetValue<string>("id", string.Empty);
            Type = (InventoryObjectType)info.GetValue<byte>("type", 0);
            Color = (ObjectColor)info.GetValue<byte>("color", 0);
            binded = info.GetValue<bool>("binded", false);
        }

        public string Id { get; private set; }

        public InventoryObjectType Type { get; private set; }

        public ObjectColor Color { get; private set; }

        public bool binded { get; private set; }

        public ObjectColor MyColor()
        {
            return Color;
        }
    }
}
