using System.Collections.Generic;
using ServerClientCommon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Store
{
    /// <summary>
    /// The consumables on sale, by id, from an array of consumable tables (see ConsumableItem).
    /// </summary>
    public class ClientConsumables
    {
        public Dictionary<string, ConsumableItem> items { get; } = new Dictionary<string, ConsumableItem>();

        public void ParseInfo(object[] entries)
        {
            items.Clear();
            foreach (var entry in entries)
            {
                var itemInfo = entry as Hashtable;
                if (itemInfo != null)
                {
                    var item = new ConsumableItem(itemInfo);
                    items[item.id] = item;
                }
            }
        }
    }
}
