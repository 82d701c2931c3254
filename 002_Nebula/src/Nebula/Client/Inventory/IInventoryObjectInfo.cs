using Common;

namespace Nebula.Client.Inventory
{
    /// <summary>
    /// An object held in an inventory: its id, kind, quality colour and whether it is bound to the
    /// character (bound objects cannot be sold at the auction or mailed).
    /// </summary>
    public interface IInventoryObjectInfo
    {
        string Id { get; }
        InventoryObjectType Type { get; }
        bool binded { get; }
        ObjectColor MyColor();
    }
}
