using Common;
using Nebula.Client.Inventory;

namespace Nebula
{
    /// <summary>
    /// A view of one inventory (ship cargo, station, bank) with a selected item that the item
    /// actions work on.
    /// </summary>
    public interface IInventoryView
    {
        InventoryType currentType { get; }

        ClientInventoryItem selected { get; }

        void SetItemDetails(ClientInventoryItem item);
    }
}
