using System.Collections.Generic;
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory
{
    /// <summary>
    /// Vendor prices of inventory objects by kind and quality colour. The table is an array of
    /// entries { "type": InventoryObjectType, "color": ObjectColor, "price": int }.
    /// </summary>
    public class ItemPriceCollection
    {
        private readonly Dictionary<KeyValuePair<InventoryObjectType, ObjectColor>, int> mPrices = new Dictionary<KeyValuePair<InventoryObjectType, ObjectColor>, int>();

        public void ParseInfo(object[] entries)
        {
            mPrices.Clear();
            foreach (var obj in entries)
            {
                var entry = obj as Hashtable;
                if (entry != null)
                {
                    var key = new KeyValuePair<InventoryObjectType, ObjectColor>((InventoryObjectType)entry.GetValue<byte>("type", 0), (ObjectColor)entry.GetValue<byte>("color", 0));
                    mPrices[key] = entry.GetValue<int>("price", 0);
                }
            }
        }

        /// <summary>
        /// The vendor price of the object; false when the vendor does not buy its kind and colour.
        /// </summary>
        public bool TryGetPrice(IInventoryObjectInfo obj, out int price)
        {
            return mPrices.TryGetValue(new KeyValuePair<InventoryObjectType, ObjectColor>(obj.Type, obj.MyColor()), out price);
        }
    }
}
