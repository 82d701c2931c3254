using System.Collections.Generic;
using Common;
using Nebula.Client.Inventory;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula
{
    /// <summary>
    /// One inventory of the character (ship cargo, station hold, bank): its stacks and slots.
    /// Each stack takes one slot. Keys: "max_slots" (int), "items" (array of stack tables, see
    /// InventoryObjectInfoFactory).
    /// </summary>
    public class ClientInventory
    {
        private readonly List<ClientInventoryItem> mItems = new List<ClientInventoryItem>();

        public List<ClientInventoryItem> itemList
        {
            get { return mItems; }
        }

        public int MaxSlots { get; private set; }

        public int SlotsUsed
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// Adds the stacks of the table to those held and takes its slot count.
        /// </summary>
        public void ParseInfo(Hashtable info)
        {
            if (info == null)
            {
                return;
            }
            MaxSlots = info.GetValue<int>("max_slots", MaxSlots);
            mItems.AddRange(InventoryObjectInfoFactory.GetContentList(info.GetValue<object[]>("items", new object[0])));
        }

        public void Clear()
        {
            mItems.Clear();
        }

        public bool HasItem(InventoryObjectType type, string id)
        {
            return mItems.Exists(it => it.Object.Type == type && it.Object.Id == id);
        }

        /// <summary>
        /// How many objects of the kind and id are held over all stacks; 0 when none.
        /// </summary>
        public int ItemCount(InventoryObjectType type, string id)
        {
            int count = 0;
            foreach (var item in mItems)
            {
                if (item.Object.Type == type && item.Object.Id == id)
                {
                    count += item.Count;
                }
            }
            return count;
        }
    }
}
