using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.PvpStore
{
    /// <summary>
    /// The offers of the PvP store. Key: "items" (array of offer tables, see PvpStoreItem).
    /// </summary>
    public class ClientPvpStore
    {
        public List<PvpStoreItem> items { get; } = new List<PvpStoreItem>();

        public void ParseInfo(Hashtable info)
        {
            items.Clear();
            foreach (var entry in info.GetValue<object[]>("items", new object[0]))
            {
                var itemInfo = entry as Hashtable;
                if (itemInfo != null)
                {
                    items.Add(new PvpStoreItem(itemInfo));
                }
            }
        }
    }
}
