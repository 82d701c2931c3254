using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ServerClientCommon
{
    /// <summary>
    /// A consumable (bomb, grenade) sold for credits. Keys: "id" (string), "type"
    /// (InventoryObjectType), "count" (how many one purchase gives), "price" (int).
    /// </summary>
    public class ConsumableItem
    {
        public ConsumableItem(Hashtable info)
        {
            id = info.GetValue<string>("id", string.Empty);
            type = (InventoryObjectType)info.GetValue<byte>("type", 0);
            count = info.GetValue<int>("count", 0);
            price = info.GetValue<int>("price", 0);
        }

        public string id { get; private set; }
        public InventoryObjectType type { get; private set; }
        public int count { get; private set; }
        public int price { get; private set; }
    }
}
