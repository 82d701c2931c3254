using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// One auction listing. Keys: "store_item_id" (string), "login" (seller), "object" (the
    /// object's table, see InventoryObjectInfoFactory), "count", "price" (int), "time" (Unix
    /// seconds when it was put up).
    /// </summary>
    public class AuctionItem
    {
        public AuctionItem(Hashtable info)
        {
            storeItemId = info.GetValue<string>("store_item_id", string.Empty);
            login = info.GetValue<string>("login", string.Empty);
            objectInfo = info["object"] as Hashtable ?? new Hashtable();
            count = info.GetValue<int>("count", 0);
            price = info.GetValue<int>("price", 0);
            time = info.GetValue<long>("time", 0L);
        }

        public string storeItemId { get; private set; }
        public string login { get; private set; }
        public Hashtable objectInfo { get; private set; }
        public int count { get; private set; }
        public int price { get; private set; }
        public long time { get; private set; }
    }
}
