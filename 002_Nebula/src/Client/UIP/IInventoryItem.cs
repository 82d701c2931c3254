using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client.UIP
{
    /// <summary>
    /// One stack of an inventory as a panel shows it: id, icon, colour, name, type, count, price,
    /// its details and the actions a player can run on it by name.
    /// </summary>
    public interface IInventoryItem
    {
        string id { get; }
        Sprite Icon { get; }
        string Color { get; }
        string Name { get; }
        string Type { get; }
        int Count { get; }
        int Price { get; }
        IItemInfo itemInfo { get; }
        Dictionary<string, Action<string>> Actions { get; }
    }
}
