using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Store
{
    /// <summary>
    /// One listing the player put up at the auction. Keys: "store_item_id" (string), "object" (the
    /// object's table, see InventoryObjectInfoFactory), "count", "price" (int), "time" (Unix
    /// seconds when it was put up).
    /// </summary>
    public class StoreItem
    {
        public StoreItem(Hashtable info)
        {
            storeItemID = info.GetValue<string>("store_item_id", string.Empty);
            objectInfo = info["object"] as Hashtable ?? new Hashtable();
            count = info.GetValue<int>("count", 0);
            price = info.GetValue<int>("price", 0);
            time = info.GetValue<long>("time", 0L);
        }

        public string storeItemID { get; private set; }
        public Hashtable objectInfo { get; private set; }
        public int count { get; private set; }
        public int price { get; private set; }
        public long time { get; private set; }
    }
}
