using System.Collections.Generic;
using Common;

namespace Nebula.Client.Inventory
{
    /// <summary>
    /// A world object whose content the player can take items from (a chest, an asteroid).
    /// </summary>
    public interface IInventoryItemsSource
    {
        string Id { get; }
        ItemType SourceType { get; }
        List<ClientInventoryItem> Items { get; }
        void SetItems(List<ClientInventoryItem> items);
        bool RemoveItem(string itemId);
    }
}
