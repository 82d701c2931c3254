using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Store
{
    /// <summary>
    /// The player's store: credits, PvP points and the listings put up at the auction. Keys:
    /// "credits", "pvp_points", "max_slots" (int), "items" (array of listing tables, see
    /// StoreItem); with them the shop's consumables on sale, "consumables" (see ClientConsumables),
    /// which the client keeps beside the store.
    /// </summary>
    public class ClientPlayerStore
    {
        private readonly Dictionary<string, StoreItem> mStoreItems = new Dictionary<string, StoreItem>();

        public int credits { get; private set; }
        public int pvpPoints { get; private set; }
        public int maxSlots { get; private set; }

        /// <summary>The listings by store item id.</summary>
        public Dictionary<string, StoreItem> storeItems
        {
            get { return mStoreItems; }
        }

        public int slotsUSed
        {
            get { return mStoreItems.Count; }
        }

        public void ParseInfo(Hashtable info)
        {
            credits = info.GetValue<int>("credits", 0);
            pvpPoints = info.GetValue<int>("pvp_points", 0);
            maxSlots = info.GetValue<int>("max_slots", 0);
            mStoreItems.Clear();
            foreach (var entry in info.GetValue<object[]>("items", new object[0]))
            {
                var itemInfo = entry as Hashtable;
                if (itemInfo != null)
                {
                    var item = new StoreItem(itemInfo);
                    mStoreItems[item.storeItemID] = item;
                }
            }
            var consumables = info["consumables"] as object[];
            if (consumables != null)
            {
                GameData.instance.consumables.ParseInfo(consumables);
            }
        }

        public void SetPvpPoints(int points)
        {
            pvpPoints = points;
        }
    }
}
